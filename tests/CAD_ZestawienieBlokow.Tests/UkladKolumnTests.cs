/*
 * Checks the column layout built for a selected block. KolekcjaKolumn turns attributes into a
 * leading Lp column plus attribute columns, and UkladKolumn exposes them as one grid row with
 * header, visibility and sort-order values. Serializer round-trips the collection through XML, and
 * Rejestry keeps the exchange file path, the column name and the window position in the current
 * user's registry. The registry test deletes its key first and opens a drawing, because the
 * default exchange path is built from the drawing's folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CAD_ZestawienieBlokow.Dane;
using CAD_ZestawienieBlokow.Kolumny;
using Microsoft.Win32;
using Xunit;
using Uklad = CAD_ZestawienieBlokow.UkladKolumn.UkladKolumn;

namespace CAD_ZestawienieBlokow.Tests
{
    /// <summary>
    /// Układ kolumn wybranego bloku: kolumny z atrybutów, wiersz siatki, zapis XML i rejestr.
    /// </summary>
    public class UkladKolumnTests : Rysunek
    {
        static List<Atrybut> Atrybuty(int ile)
        {
            // Attributes AT1..ATn with values 1..n and ids A1..An; n = 17 is enough to exceed the
            // column limit.
            return Enumerable.Range(1, ile).Select(i => new Atrybut { Nazwa = "AT" + i, Wartosc = i.ToString(), IDAtrybutu = "A" + i }).ToList();
        }

        [Fact]
        public void Kolumny_z_atrybutow_Lp_pierwsza_i_najwyzej_15_atrybutow()
        {
            // 17 attributes give 16 columns, Lp plus the first 15, so AT16 and AT17 are dropped;
            // LstAtrybutow keeps 15 as well.
            KolekcjaKolumn kk = new KolekcjaKolumn(Atrybuty(17));

            Assert.Equal(16, kk.LstKolumna.Count);
            Assert.Equal(eTypDanychWKolumnie.Lp, kk.LstKolumna[0].TypDanychWKolumnie);
            Assert.False(kk.LstKolumna[0].CzySortowac);
            Assert.Equal(Enumerable.Range(1, 16), kk.LstKolumna.Select(k => (int)k.IDKolumny));
            Assert.Equal(Enumerable.Range(1, 15).Select(i => "AT" + i), kk.LstKolumna.Skip(1).Select(k => k.NazwaAtrybutu));
            Assert.All(kk.LstKolumna.Skip(1), k => Assert.True(k.CzyAtrybut && k.TypZmiennej == eTypZmiennej.String && !k.CzyMnoznik));
            Assert.Equal(15, kk.LstAtrybutow.Count);

            // Zmiana typu danych przelicza flagi, które pokazują kontrolki kolumny.
            kk.LstKolumna[0].TypDanychWKolumnie = eTypDanychWKolumnie.Formula;
            // The Lp column, not sortable before, becomes sortable once it holds a formula.
            Assert.True(kk.LstKolumna[0].CzyAtrybutLubFormula && kk.LstKolumna[0].CzyFormula && kk.LstKolumna[0].CzySortowac);

            // A different attribute list replaces the stored one: two attributes now instead of
            // 15.
            kk.SprawdzCzyListaAtrybutowAktualna(Atrybuty(2));
            Assert.Equal(new[] { "AT1", "AT2" }, kk.LstAtrybutow.Select(a => a.Nazwa));
        }

        [Fact]
        public void Wiersz_ukladu_z_kolekcji_i_teksty_kolejnosci_sortowania()
        {
            Uklad uk = new Uklad(new KolekcjaKolumn(Atrybuty(2)));

            // The Lp column has an empty header; a fourth column does not exist, so its header is
            // null and it is hidden.
            Assert.Equal(new[] { "", "AT1", "AT2", null }, new[] { uk.NK1, uk.NK2, uk.NK3, uk.NK4 });
            Assert.Equal(new[] { true, true, true, false }, new[] { uk.CzyKolWidoczna1, uk.CzyKolWidoczna2, uk.CzyKolWidoczna3, uk.CzyKolWidoczna4 });
            Assert.Equal(new[] { false, true }, new[] { uk.CzySortowana1, uk.CzySortowana2 });
            // A sorted column left at its default shows "-" as its order text and reports order 4
            // and a descending direction.
            Assert.Equal("-", uk.SK2);
            Assert.Equal(4, uk.DajKolejnoscSortowaniaDla(2));
            Assert.Equal(eKierunekSortowania.Malejacy, uk.DajKierunekSortowania(2));

            uk.UstawKolejnoscSortowaniaDla(2, 1);
            // Order 5 for column 3 is expected back as 4, the same value returned for column 17,
            // which does not exist.
            uk.UstawKolejnoscSortowaniaDla(3, 5);
            uk.UstawCzySortowanieRosnace(2, true);
            uk.UstawCzySumowanie(3, true);
            Assert.Equal(new[] { "1", "-" }, new[] { uk.SK2, uk.SK3 });
            Assert.Equal(new[] { 1, 4, 4 }, new[] { uk.DajKolejnoscSortowaniaDla(2), uk.DajKolejnoscSortowaniaDla(3), uk.DajKolejnoscSortowaniaDla(17) });
            Assert.Equal(eKierunekSortowania.Rosnacy, uk.DajKierunekSortowania(2));
            Assert.True(uk.DajCzySumowanie(3));

            uk.UstawCzySortowana(2, false);
            // After sorting is switched off for column 2, SK2 shows "4" and its order reads 4
            // again, dropping the 1 set above.
            Assert.Equal("4", uk.SK2);
            Assert.Equal(4, uk.DajKolejnoscSortowaniaDla(2));
        }

        [Fact]
        public void Uklad_przechodzi_przez_XML_bez_zmian()
        {
            KolekcjaKolumn kk = new KolekcjaKolumn(Atrybuty(2));
            // Non-default values are set on several fields, and a formula column K4 is added whose
            // filter list repeats "1", so the round trip must keep duplicates and their order.
            kk.LstKolumna[1].TypZmiennej = eTypZmiennej.Double;
            kk.LstKolumna[1].Mnoznik = 2.5;
            kk.LstKolumna[2].KolejnoscSortowania = 1;
            kk.LstKolumna.Add(new Kolumna(eIDKolumny.K4, eTypDanychWKolumnie.Formula, eTypZmiennej.Double, new List<string> { "1", "1", "2" }, "A1*A2", "F"));
            Serializer serializer = new Serializer();

            KolekcjaKolumn odczyt = serializer.Deserialize<KolekcjaKolumn>(serializer.Serialize(kk));

            // Each column is flattened to one string of its fields, so a single comparison covers
            // every checked property and the column order.
            Assert.Equal(kk.LstKolumna.Select(k => k.IDKolumny + k.TypDanychWKolumnie.ToString() + k.TypZmiennej + k.Naglowek1 + k.Mnoznik + k.CzySumowanie + k.KolejnoscSortowania + k.Formula + string.Join(",", k.LstFiltrStringiAll)),
                odczyt.LstKolumna.Select(k => k.IDKolumny + k.TypDanychWKolumnie.ToString() + k.TypZmiennej + k.Naglowek1 + k.Mnoznik + k.CzySumowanie + k.KolejnoscSortowania + k.Formula + string.Join(",", k.LstFiltrStringiAll)));
            Assert.Equal(new[] { "AT1", "AT2" }, odczyt.LstAtrybutow.Select(a => a.Nazwa));
        }

        [Fact]
        public void Plik_wymiany_obok_rysunku_i_wartosci_w_rejestrze()
        {
            Otworz("ZAWOR; 10,20; DN=50");
            // The false argument makes deletion skip a missing key without throwing, so the reads
            // below start from defaults.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\CAD_ZestawienieBlokow", false);
            string sciezka01 = Katalog + "\\ZAWOR_01.wym";

            // With nothing stored, the path is the drawing folder plus the block name, "_", the
            // given suffix and ".wym", and the column name defaults to Kol1.
            Assert.Equal(Katalog + "\\ZAWOR_02.wym", Rejestry.CzytajSciezkeDoPlikuWRejestrach("ZAWOR", "02"));
            Assert.Equal("Kol1", Rejestry.CzytajNAzweKolumnyWRejestrach());

            // Saving returns the exchange path for suffix 01, and later reads return that stored
            // path even when asked with suffix 02.
            Assert.Equal(sciezka01, Rejestry.ZapiszDaneWRejestrach("ZAWOR", "01", "K03Edytuj", 10.5, 20));
            Assert.Equal(sciezka01, Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku("ZAWOR", "01"));
            Assert.Equal(sciezka01, Rejestry.CzytajSciezkeDoPlikuWRejestrach("ZAWOR", "02"));
            Assert.Equal("K03Edytuj", Rejestry.CzytajNAzweKolumnyWRejestrach());
            // The window position comes back as stored: 10.5 and 20.
            Assert.Equal(10.5, Rejestry.CzytajOKNOLeftWRejestrach());
            Assert.Equal(20, Rejestry.CzytajOKNOTopWRejestrach());
        }
    }
}
