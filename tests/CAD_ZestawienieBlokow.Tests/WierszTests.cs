/*
 * Tests for the rows that Wiersz builds from block attributes and the column settings in
 * KolekcjaKolumn. They check per-block values by variable type, multiplier and precision, formula
 * substitution, the number column, the DN filter and the totals row. xUnit creates a fresh class
 * instance for each test, so column changes made inside one test never reach another.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using CAD_ZestawienieBlokow.Dane;
using CAD_ZestawienieBlokow.Kolumny;
using CAD_ZestawienieBlokow.Wynik;
using Xunit;

namespace CAD_ZestawienieBlokow.Tests
{
    /// <summary>
    /// Wiersze zestawienia tak, jak buduje je "Pokaż zestawienie": jeden na wstawienie bloku, potem
    /// wiersz sum.
    /// </summary>
    public class WierszTests
    {
        /// <summary>
        /// Visible column ids, in the order their cells are filled; K5 is left out, so OPIS gets no
        /// cell and Cell6 stays null.
        /// </summary>
        static readonly List<int> widoczne = new List<int> { 1, 2, 3, 4, 6 };
        readonly KolekcjaKolumn kk;

        public WierszTests()
        {
            // Makes numbers format with a dot, so expected strings such as "2.5" hold on any
            // machine locale.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Kolumny: K1 Lp, K2 DN (tekst), K3 DL (Int x2), K4 CENA (Double x2, 1 miejsce),
            // K5 OPIS (ukryta), K6 formuła DN*CENA.
            kk = new KolekcjaKolumn(Blok("50", "2.7", "1.26").LstAtrybutow);
            // DL becomes Int with multiplier 2: "2.7" times 2 is 5.4, which the test expects as
            // "5".
            kk.LstKolumna[2].TypZmiennej = eTypZmiennej.Int;
            kk.LstKolumna[2].Mnoznik = 2;
            // CENA becomes Double times 2 with one decimal: 1.26 times 2 is 2.52, expected as
            // "2.5".
            kk.LstKolumna[3].TypZmiennej = eTypZmiennej.Double;
            kk.LstKolumna[3].Mnoznik = 2;
            kk.LstKolumna[3].Dokladnosc = 1;
            // The formula reads raw attribute values by id: A (DN) times C (CENA) is 50 times
            // 1.26, giving 63, with no CENA multiplier applied.
            kk.LstKolumna.Add(new Kolumna(eIDKolumny.K6, eTypDanychWKolumnie.Formula, eTypZmiennej.Double, new List<string>(), "A*C", "F"));
        }

        static DaneBloku Blok(string dn, string dl, string cena)
        {
            string[] nazwy = { "DN", "DL", "CENA", "OPIS" };
            string[] wartosci = { dn, dl, cena, "kulowy" };
            // Ids A to D are given by position, so the formula letters map to DN, DL, CENA and
            // OPIS.
            return new DaneBloku { Nazwa = "ZAWOR", LstAtrybutow = nazwy.Select((n, i) => new Atrybut { Nazwa = n, Wartosc = wartosci[i], IDAtrybutu = "ABCD"[i].ToString() }).ToList() };
        }

        static string[] Komorki(Wiersz w)
        {
            // All six cells are returned, so unfilled ones are compared as null.
            return new[] { w.Cell1, w.Cell2, w.Cell3, w.Cell4, w.Cell5, w.Cell6 };
        }

        [Fact]
        public void Wartosci_wg_typu_mnoznika_i_dokladnosci_formula_i_numer_kolejny()
        {
            Wiersz w = new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 7, true);
            Assert.Equal(new[] { "7", "50", "5", "2.5", "63", null }, Komorki(w));
            Assert.True(w.czyIdzieDoWynikow);

            // Kolejność komórek idzie za listą widocznych kolumn; wartość nieliczbowa zostaje.
            Wiersz w2 = new Wiersz(kk, Blok("50", "brak", "1.26"), new List<int> { 3, 1 }, 2, false);
            // The list {3, 1} puts DL first and the row number second.
            Assert.Equal(new[] { "brak", "2", null, null, null, null }, Komorki(w2));

            kk.LstKolumna[5].Formula = "A*D";
            // D is OPIS with the value "kulowy", which is not a number, so the formula cell shows
            // "Err".
            Assert.Equal("Err", new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 1, true).Cell5);
            kk.LstKolumna[5].Formula = "B";
            Assert.Equal("2.7", new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 1, true).Cell5);
            // "A1" zawiera "A": dłuższe id podstawiane jest pierwsze.
            DaneBloku zA1 = Blok("50", "2.7", "1.26");
            zA1.LstAtrybutow.Add(new Atrybut { Nazwa = "ILOSC", Wartosc = "3", IDAtrybutu = "A1" });
            kk.LstKolumna[5].Formula = "A1*C";
            // 3 times 1.26 gives 3.78, which proves A1 was not read as A followed by "1".
            Assert.Equal("3.78", new Wiersz(kk, zA1, widoczne, 1, true).Cell5);
            kk.LstKolumna[5].Formula = "";
            Assert.Equal("", new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 1, true).Cell5);
        }

        [Fact]
        public void Filtr_odrzuca_wiersz_z_wartoscia_spoza_listy()
        {
            // Only DN equal to "80" passes; the last constructor argument decides whether the
            // filter applies at all.
            kk.LstKolumna[1].BCzyFiltr = true;
            kk.LstKolumna[1].LstFiltrStringiPoFiltrowaniu = new ObservableCollection<string> { "80" };

            Assert.False(new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 1, true).czyIdzieDoWynikow);
            Assert.True(new Wiersz(kk, Blok("80", "2.7", "1.26"), widoczne, 1, true).czyIdzieDoWynikow);
            Assert.True(new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 1, false).czyIdzieDoWynikow);
        }

        [Fact]
        public void Wiersz_sum_sumuje_wlaczone_kolumny_a_reszta_dostaje_kreske()
        {
            kk.LstKolumna[0].CzySumowanie = true;
            ObservableCollection<Wiersz> wyniki = new ObservableCollection<Wiersz>
            {
                new Wiersz(kk, Blok("50", "2.7", "1.26"), widoczne, 1, true),
                new Wiersz(kk, Blok("80", "1.6", "0.64"), widoczne, 2, true)
            };

            Wiersz suma = new Wiersz(kk, wyniki, widoczne);

            // Lp nie jest sumowane mimo włączonego sumowania; tekst i formuła bez sumowania.
            Assert.Equal(new[] { "-", "-", "8", "3.8", "-", null }, Komorki(suma));

            // Suma zaokrąglana raz, na końcu: 0.06 + 0.06 = 0.12 daje "0.1".
            kk.LstKolumna[3].CzyDokladnosc = false;
            wyniki = new ObservableCollection<Wiersz> { new Wiersz(kk, Blok("50", "1", "0.03"), widoczne, 1, true), new Wiersz(kk, Blok("50", "1", "0.03"), widoczne, 2, true) };
            Assert.Equal("0.1", new Wiersz(kk, wyniki, widoczne).Cell4);
        }
    }
}
