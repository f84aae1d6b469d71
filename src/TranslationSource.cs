/*
 * Provides a single shared instance that reads strings from Resource1 for a chosen culture, both
 * through its indexer and through static Translate. Setting CurrentCulture raises PropertyChanged
 * with an empty name, which WPF treats as a change to all properties. That makes every
 * LocExtension binding on the indexer read its text again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Text;

namespace CAD_ZestawienieBlokow
{
    public class TranslationSource : INotifyPropertyChanged
    {
        public static TranslationSource Instance { get; } 
        
        static TranslationSource()
        {
            Instance = new TranslationSource();
            
        }

        public static String Translate(string klucz)
        {
            return Instance.dajString(klucz);
        }

        public String dajString(string klucz)
        {
            return resManager.GetString(name: klucz, culture: currentCulture);
        }

        private readonly ResourceManager resManager = CAD_ZestawienieBlokow.Resource1.ResourceManager;

        public String this[string key]
        {
            get { return resManager.GetString(key, currentCulture); }
        }

        /// <summary>
        /// While this is null, ResourceManager looks strings up in the thread's current UI culture.
        /// </summary>
        private CultureInfo currentCulture = null;
        public CultureInfo CurrentCulture
        {
            
            get { return this.currentCulture; }

            set
            {
                // CultureInfo has no == overload, so this compares references. A new
                // CultureInfo("pl-PL") differs from the stored one and still raises the event.
                if (this.currentCulture != value)
                {
                    this.currentCulture = value;
                    // Copying the handler to a local first keeps the null check and the invoke
                    // working on the same delegate.
                    var @event = this.PropertyChanged;
                    if (@event != null)
                        @event.Invoke(this, new PropertyChangedEventArgs(string.Empty));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
