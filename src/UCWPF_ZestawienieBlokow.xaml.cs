/*
 * Holds the WPF part of the statement window and sets the translation culture to pl-PL when
 * constructed. Assigning BlockListData is what connects the view: the setter stores the object,
 * raises the change notification, calls PrzepiszListe_lstDaneWszystkichBlokow and makes the object
 * the DataContext. The button forwards to PobierzDaneZeWskazania on that same object, so it only
 * works after the data has been assigned.
 */
using CAD_ZestawienieBlokow.Dane;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace CAD_ZestawienieBlokow
{
    /// <summary>
    /// Interaction logic for UCWPF_ZestawienieBlokow.xaml
    /// </summary>
    public partial class UCWPF_ZestawienieBlokow : UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// Writing this public field directly skips the notification, the list rewrite and the
        /// DataContext update done by the property setter.
        /// </summary>
        public DaneDoZestawieniaBlokow blockListData;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the notification once per call.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        public DaneDoZestawieniaBlokow BlockListData
        {
            get { return blockListData; }
            set
            {
                blockListData = value;
                OnPropertyChanged("BlockListData");
                // This runs after the command has already set the statement scope, so the rewrite
                // uses the fragment or whole-drawing choice made there.
                BlockListData.PrzepiszListe_lstDaneWszystkichBlokow();
                this.DataContext = BlockListData;
                

            }
        }

        #region Konstruktory

        public UCWPF_ZestawienieBlokow()
        {
           InitializeComponent();
            SetLanguage("pl-PL");
           
            // At construction no data has been assigned yet, so this sets a null context. The real
            // context comes from the BlockListData setter.
            this.DataContext = BlockListData;
        }






        private void SetLanguage(string locale)
        {
            // A null or empty locale falls back to pl-PL.
            if (string.IsNullOrEmpty(locale))
                locale = "pl-PL";
            // A new CultureInfo is created on every construction, and because TranslationSource
            // compares by reference, each control creation refreshes all translated bindings.
            TranslationSource.Instance.CurrentCulture = new System.Globalization.CultureInfo(name: locale);
        }


        #endregion


        private void button_Click(object sender, RoutedEventArgs e)
        {          
            // Throws if BlockListData has not been assigned yet, because the call goes straight to
            // the data object.
            BlockListData.PobierzDaneZeWskazania();
        }


        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }


    }
}
