using System;
using System.Globalization;
using System.IO;
using Gssoft.Gscad.ApplicationServices;
using Xunit;

// Testy dzielą aktywny dokument, zmienne systemowe i konsolę, więc idą po kolei.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CAD_ZestawienieBlokow.Tests
{
    /// <summary>
    /// Otwiera rysunek tak jak przykład (examples/UruchomPolecenia) z linii w formacie jego pliku,
    /// w nowym katalogu, i zbiera to, co polecenia piszą w linii poleceń.
    /// </summary>
    public abstract class Rysunek : IDisposable
    {
        protected readonly StringWriter LiniaPolecen = new StringWriter();
        private readonly TextWriter staraKonsola = Console.Out;
        private readonly TextReader staroWejscie = Console.In;
        protected readonly string Katalog = Path.Combine(Path.GetTempPath(), "ZestawienieBlokow_" + Guid.NewGuid().ToString("N"));

        protected Rysunek()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(Katalog);
            Console.SetOut(LiniaPolecen);
        }

        protected Document Otworz(params string[] linie)
        {
            string plik = Path.Combine(Katalog, "rysunek.txt");
            File.WriteAllLines(plik, linie);
            return UruchomPolecenia.Program.Otworz(plik);
        }

        /// <summary>
        /// Odpowiedzi wpisywane na pytania programu CAD, po jednej w linii.
        /// </summary>
        protected static void Wpisz(params string[] odpowiedzi)
        {
            Console.SetIn(new StringReader(string.Join("\n", odpowiedzi) + "\n"));
        }

        public void Dispose()
        {
            Console.SetOut(staraKonsola);
            Console.SetIn(staroWejscie);
            Directory.Delete(Katalog, true);
        }
    }
}
