// Zastępnik (stand-in) API programu CAD, przestrzenie Gssoft.Gscad.ApplicationServices(.Core). To
// nie jest program CAD: aktywny dokument ustawia program, który ładuje wtyczkę (examples/, testy).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.EditorInput;

namespace Gssoft.Gscad.ApplicationServices
{
    public sealed class Document
    {
        public Document(Database database)
        {
            Database = database;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
    }

    public sealed class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; }

        public Document CurrentDocument => MdiActiveDocument;
    }

    public static class Application
    {
        public static DialogResult ShowModalDialog(Form formToShow)
        {
            return formToShow.ShowDialog();
        }
    }
}

namespace Gssoft.Gscad.ApplicationServices.Core
{
    public static class Application
    {
        /// <summary>
        /// Zmienne systemowe z domyślnymi wartościami programu CAD.
        /// </summary>
        private static readonly Dictionary<string, object> zmienneSystemowe = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            { "DIMSCALE", 1.0 },
            { "DIMZIN", (short)8 },
            { "CPROFILE", "<<Unnamed Profile>>" }
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object GetSystemVariable(string name)
        {
            if (!zmienneSystemowe.TryGetValue(name, out object wartosc))
                throw new Runtime.Exception("eInvalidInput");
            return wartosc;
        }

        /// <summary>
        /// Wartość jest zamieniana na typ zmiennej, np. liczba całkowita dla DIMSCALE na double.
        /// </summary>
        public static void SetSystemVariable(string name, object value)
        {
            object stara = GetSystemVariable(name);
            zmienneSystemowe[name] = Convert.ChangeType(value, stara.GetType(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
