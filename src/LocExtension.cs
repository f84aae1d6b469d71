/*
 * Builds a one-way WPF binding to TranslationSource's indexer, so bound text shows the resource
 * string for the key and refreshes when the culture changes.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace CAD_ZestawienieBlokow
{
    public class LocExtension : Binding
    {
        public LocExtension(string name) : base("[" + name + "]")
        {
            this.Mode = BindingMode.OneWay;
            this.Source = TranslationSource.Instance;
        }
    }




}
