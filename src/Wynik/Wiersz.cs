/*
 * Builds the rows of a block listing, holding every value as text. The first data constructor
 * turns one block's attribute data into up to seventeen string cells. It takes columns in the
 * order of the visible column numbers and computes each value from an attribute, a formula or the
 * row counter passed in. When filtering is on, a value that fails its column's filter clears
 * czyIdzieDoWynikow. The second constructor builds a summary row from already built rows: it adds
 * up the cells of summable columns, then rounds each sum to its column's precision. Numbers are
 * parsed and printed with the current culture's default formats.
 */
using CAD_ZestawienieBlokow.Dane;
using CAD_ZestawienieBlokow.Kolumny;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace CAD_ZestawienieBlokow.Wynik
{
    /// <summary>
    /// A row holds its values only in fixed numbered string properties. Cell n holds the n-th value
    /// the constructor collected, in visible-column order, not the column whose ID is n.
    /// </summary>
    public class Wiersz
    {
        /// <summary>
        /// Set true at the start of the row-building constructor and cleared when a visible
        /// column's value fails that column's filter. The parameterless and summary constructors
        /// leave it at its default, false.
        /// </summary>
        public bool czyIdzieDoWynikow;
        private KolekcjaKolumn kolKol;
        private ObservableCollection<Wiersz> lstWyniki;
        private List<int> lstNumeryWidocznychKolumn;

        /// <summary>
        /// A cell stays null when the row collected fewer values than its number. The summary
        /// constructor skips null cells rather than treating them as zero.
        /// </summary>
        public string Cell1 { get; set; }
        public string Cell2 { get; set; }
        public string Cell3 { get; set; }
        public string Cell4 { get; set; }
        public string Cell5 { get; set; }
        public string Cell6 { get; set; }
        public string Cell7 { get; set; }
        public string Cell8 { get; set; }
        public string Cell9 { get; set; }
        public string Cell10 { get; set; }
        public string Cell11 { get; set; }
        public string Cell12 { get; set; }
        public string Cell13 { get; set; }
        public string Cell14 { get; set; }
        public string Cell15 { get; set; }
        public string Cell16 { get; set; }
        public string Cell17 { get; set; }

        /// <summary>
        /// Leaves every cell null and czyIdzieDoWynikow false.
        /// </summary>
        public Wiersz() { }

        // Konstruktor dla pierwotnego wiersza
        public Wiersz(KolekcjaKolumn kolKol, DaneBloku daneBloku, List<int> lstNumeryWidocznychKolumn, int licznikWierszy, bool czyFiltrowac)
        {
            // The outer loop keeps the order of lstNumeryWidocznychKolumn. For visible numbers [5,
            // 2], the column with ID 5 fills Cell1 and the column with ID 2 fills Cell2. A number
            // that matches no IDKolumny adds nothing, and the inner break stops at the first
            // matching column.
            czyIdzieDoWynikow = true;
            int numerKolumny;

            ObservableCollection<Kolumna> lstKolumn = kolKol.LstKolumna;

            List<String> lstWartosciW = new List<String>();

            for (int j = 0; j < lstNumeryWidocznychKolumn.Count; j++)
            {
                numerKolumny = lstNumeryWidocznychKolumn[j];
                for (int i = 0; i < lstKolumn.Count; i++)
                {
                    // Patrzymy czy numer tej kolumny musi być wyświetlona
                    if ((int)lstKolumn[i].IDKolumny == numerKolumny)
                    {
                        Kolumna dk = lstKolumn[i];
                        // DajWartosc can return "" when no source gives a value, and "" is still
                        // collected. A missing attribute therefore gives an empty cell, not a null
                        // one.
                        String wartosc = DajWartosc(dk, daneBloku, licznikWierszy);
                        
                        // With filtering on, a rejected value is not collected and the row's flag
                        // is cleared. The outer loop still goes on through the remaining visible
                        // columns.
                        if (czyFiltrowac)
                        {
                            if (CzySpelnaKryteriaFiltrow(wartosc, dk))
                            {
                                lstWartosciW.Add(wartosc);
                                break;
                            }
                            else
                            {
                                czyIdzieDoWynikow = false;
                                break;
                            }
                        }
                        else
                        {
                            lstWartosciW.Add(wartosc);
                            break;
                        }
                    }
                }
            }

            // Values are copied by position into Cell1..Cell17. Any value past the seventeenth is
            // dropped, and cells past the list's length keep null.
            if (lstWartosciW.Count > 0)
            {
                Cell1 = lstWartosciW[0];
            }
            if (lstWartosciW.Count > 1)
            {
                Cell2 = lstWartosciW[1];
            }
            if (lstWartosciW.Count > 2)
            {
                Cell3 = lstWartosciW[2];
            }
            if (lstWartosciW.Count > 3)
            {
                Cell4 = lstWartosciW[3];
            }
            if (lstWartosciW.Count > 4)
            {
                Cell5 = lstWartosciW[4];
            }
            if (lstWartosciW.Count > 5)
            {
                Cell6 = lstWartosciW[5];
            }
            if (lstWartosciW.Count > 6)
            {
                Cell7 = lstWartosciW[6];
            }
            if (lstWartosciW.Count > 7)
            {
                Cell8 = lstWartosciW[7];
            }
            if (lstWartosciW.Count > 8)
            {
                Cell9 = lstWartosciW[8];
            }
            if (lstWartosciW.Count > 9)
            {
                Cell10 = lstWartosciW[9];
            }
            if (lstWartosciW.Count > 10)
            {
                Cell11 = lstWartosciW[10];
            }
            if (lstWartosciW.Count > 11)
            {
                Cell12 = lstWartosciW[11];
            }
            if (lstWartosciW.Count > 12)
            {
                Cell13 = lstWartosciW[12];
            }
            if (lstWartosciW.Count > 13)
            {
                Cell14 = lstWartosciW[13];
            }
            if (lstWartosciW.Count > 14)
            {
                Cell15 = lstWartosciW[14];
            }
            if (lstWartosciW.Count > 15)
            {
                Cell16 = lstWartosciW[15];
            }
            if (lstWartosciW.Count > 16)
            {
                Cell17 = lstWartosciW[16];
            }
        }

        // Metoda szuka w kolekcji tej klasy Kolumna a jej IDKolumny = intIDKol @. Zwraca Kolumnę
        private Kolumna DajKolumneZ_kolKol(KolekcjaKolumn kk, int intIDKol)
        {
            // Linear search that returns the first column whose IDKolumny equals intIDKol, or null
            // when none matches.
            Kolumna kolZwrotna = null;

            foreach (Kolumna item in kk.LstKolumna)
            {
                if ((int)item.IDKolumny == intIDKol)
                {
                    kolZwrotna = item;
                    return kolZwrotna;
                }
            }

            return kolZwrotna;
        }

        // Konstruktor dla wiersza sumującego kolumny 
        public Wiersz(KolekcjaKolumn kolKol, ObservableCollection<Wiersz> lstWyniki, List<int> lstNrWK)
        {
            // Sprawdzamy czy w kolumnach tybie decymalne są sumowane

            bool isSum1 = (lstNrWK.Count > 0) ? DajKolumneZ_kolKol(kolKol, lstNrWK[0]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[0]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            // Each isSum flag tells whether position n of lstNrWK is summed. Its column must have
            // CzySumowanie set and must not be an Lp counter column, so running numbers are never
            // added up. Positions past the end of the list are false, and only sixteen positions
            // are checked.
            bool isSum2 = (lstNrWK.Count > 1) ? DajKolumneZ_kolKol(kolKol, lstNrWK[1]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[1]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum3 = (lstNrWK.Count > 2) ? DajKolumneZ_kolKol(kolKol, lstNrWK[2]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[2]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum4 = (lstNrWK.Count > 3) ? DajKolumneZ_kolKol(kolKol, lstNrWK[3]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[3]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum5 = (lstNrWK.Count > 4) ? DajKolumneZ_kolKol(kolKol, lstNrWK[4]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[4]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum6 = (lstNrWK.Count > 5) ? DajKolumneZ_kolKol(kolKol, lstNrWK[5]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[5]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum7 = (lstNrWK.Count > 6) ? DajKolumneZ_kolKol(kolKol, lstNrWK[6]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[6]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum8 = (lstNrWK.Count > 7) ? DajKolumneZ_kolKol(kolKol, lstNrWK[7]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[7]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum9 = (lstNrWK.Count > 8) ? DajKolumneZ_kolKol(kolKol, lstNrWK[8]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[8]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum10 = (lstNrWK.Count > 9) ? DajKolumneZ_kolKol(kolKol, lstNrWK[9]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[9]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum11 = (lstNrWK.Count > 10) ? DajKolumneZ_kolKol(kolKol, lstNrWK[10]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[10]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum12 = (lstNrWK.Count > 11) ? DajKolumneZ_kolKol(kolKol, lstNrWK[11]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[11]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum13 = (lstNrWK.Count > 12) ? DajKolumneZ_kolKol(kolKol, lstNrWK[12]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[12]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum14 = (lstNrWK.Count > 13) ? DajKolumneZ_kolKol(kolKol, lstNrWK[13]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[13]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum15 = (lstNrWK.Count > 14) ? DajKolumneZ_kolKol(kolKol, lstNrWK[14]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[14]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;
            bool isSum16 = (lstNrWK.Count > 15) ? DajKolumneZ_kolKol(kolKol, lstNrWK[15]).CzySumowanie && DajKolumneZ_kolKol(kolKol, lstNrWK[15]).TypDanychWKolumnie != eTypDanychWKolumnie.Lp : false;

            // Pobieramy dokładności

            int dokladnosc1 = (lstNrWK.Count > 0) ? DajKolumneZ_kolKol(kolKol, lstNrWK[0]).Dokladnosc : 0;
            // Precision for each position, used only when rounding summed cells after the loop.
            // Positions past the end of lstNrWK get 0.
            int dokladnosc2 = (lstNrWK.Count > 1) ? DajKolumneZ_kolKol(kolKol, lstNrWK[1]).Dokladnosc : 0;
            int dokladnosc3 = (lstNrWK.Count > 2) ? DajKolumneZ_kolKol(kolKol, lstNrWK[2]).Dokladnosc : 0;
            int dokladnosc4 = (lstNrWK.Count > 3) ? DajKolumneZ_kolKol(kolKol, lstNrWK[3]).Dokladnosc : 0;
            int dokladnosc5 = (lstNrWK.Count > 4) ? DajKolumneZ_kolKol(kolKol, lstNrWK[4]).Dokladnosc : 0;
            int dokladnosc6 = (lstNrWK.Count > 5) ? DajKolumneZ_kolKol(kolKol, lstNrWK[5]).Dokladnosc : 0;
            int dokladnosc7 = (lstNrWK.Count > 6) ? DajKolumneZ_kolKol(kolKol, lstNrWK[6]).Dokladnosc : 0;
            int dokladnosc8 = (lstNrWK.Count > 7) ? DajKolumneZ_kolKol(kolKol, lstNrWK[7]).Dokladnosc : 0;
            int dokladnosc9 = (lstNrWK.Count > 8) ? DajKolumneZ_kolKol(kolKol, lstNrWK[8]).Dokladnosc : 0;
            int dokladnosc10 = (lstNrWK.Count > 9) ? DajKolumneZ_kolKol(kolKol, lstNrWK[9]).Dokladnosc : 0;
            int dokladnosc11 = (lstNrWK.Count > 10) ? DajKolumneZ_kolKol(kolKol, lstNrWK[10]).Dokladnosc : 0;
            int dokladnosc12 = (lstNrWK.Count > 11) ? DajKolumneZ_kolKol(kolKol, lstNrWK[11]).Dokladnosc : 0;
            int dokladnosc13 = (lstNrWK.Count > 12) ? DajKolumneZ_kolKol(kolKol, lstNrWK[12]).Dokladnosc : 0;
            int dokladnosc14 = (lstNrWK.Count > 13) ? DajKolumneZ_kolKol(kolKol, lstNrWK[13]).Dokladnosc : 0;
            int dokladnosc15 = (lstNrWK.Count > 14) ? DajKolumneZ_kolKol(kolKol, lstNrWK[14]).Dokladnosc : 0;
            int dokladnosc16 = (lstNrWK.Count > 15) ? DajKolumneZ_kolKol(kolKol, lstNrWK[15]).Dokladnosc : 0;

            // The summary row starts with every cell null, and a null cell parses as 0, so the
            // first non-null value starts each sum. The partial sum is kept in full and rounded
            // once after the last row; for example "1.5" plus "2.25" at precision 1 gives 3.75,
            // shown as "3.8".
            // A cell that is non-null in any row but not summed becomes "-". A cell that is null
            // in every row stays null. Cell17 is never touched here.
            foreach (Wiersz item in lstWyniki)
            {
                if (item.Cell1 != null)
                {
                    // Each partial sum is stored back as text with G17. That format keeps enough
                    // digits for the double to parse back to the same value, so adding through
                    // strings loses nothing between rows.
                    Cell1 = (isSum1) ? (ZamienNaLiczbe(Cell1) + ZamienNaLiczbe(item.Cell1)).ToString("G17") : "-";
                }
                if (item.Cell2 != null)
                {
                    Cell2 = (isSum2) ? (ZamienNaLiczbe(Cell2) + ZamienNaLiczbe(item.Cell2)).ToString("G17") : "-";
                }
                if (item.Cell3 != null)
                {
                    Cell3 = (isSum3) ? (ZamienNaLiczbe(Cell3) + ZamienNaLiczbe(item.Cell3)).ToString("G17") : "-";
                }
                if (item.Cell4 != null)
                {
                    Cell4 = (isSum4) ? (ZamienNaLiczbe(Cell4) + ZamienNaLiczbe(item.Cell4)).ToString("G17") : "-";
                }
                if (item.Cell5 != null)
                {
                    Cell5 = (isSum5) ? (ZamienNaLiczbe(Cell5) + ZamienNaLiczbe(item.Cell5)).ToString("G17") : "-";
                }
                if (item.Cell6 != null)
                {
                    Cell6 = (isSum6) ? (ZamienNaLiczbe(Cell6) + ZamienNaLiczbe(item.Cell6)).ToString("G17") : "-";
                }
                if (item.Cell7 != null)
                {
                    Cell7 = (isSum7) ? (ZamienNaLiczbe(Cell7) + ZamienNaLiczbe(item.Cell7)).ToString("G17") : "-";
                }
                if (item.Cell8 != null)
                {
                    Cell8 = (isSum8) ? (ZamienNaLiczbe(Cell8) + ZamienNaLiczbe(item.Cell8)).ToString("G17") : "-";
                }
                if (item.Cell9 != null)
                {
                    Cell9 = (isSum9) ? (ZamienNaLiczbe(Cell9) + ZamienNaLiczbe(item.Cell9)).ToString("G17") : "-";
                }
                if (item.Cell10 != null)
                {
                    Cell10 = (isSum10) ? (ZamienNaLiczbe(Cell10) + ZamienNaLiczbe(item.Cell10)).ToString("G17") : "-";
                }
                if (item.Cell11 != null)
                {
                    Cell11 = (isSum11) ? (ZamienNaLiczbe(Cell11) + ZamienNaLiczbe(item.Cell11)).ToString("G17") : "-";
                }
                if (item.Cell12 != null)
                {
                    Cell12 = (isSum12) ? (ZamienNaLiczbe(Cell12) + ZamienNaLiczbe(item.Cell12)).ToString("G17") : "-";
                }
                if (item.Cell13 != null)
                {
                    Cell13 = (isSum13) ? (ZamienNaLiczbe(Cell13) + ZamienNaLiczbe(item.Cell13)).ToString("G17") : "-";
                }
                if (item.Cell14 != null)
                {
                    Cell14 = (isSum14) ? (ZamienNaLiczbe(Cell14) + ZamienNaLiczbe(item.Cell14)).ToString("G17") : "-";
                }
                if (item.Cell15 != null)
                {
                    Cell15 = (isSum15) ? (ZamienNaLiczbe(Cell15) + ZamienNaLiczbe(item.Cell15)).ToString("G17") : "-";
                }
                if (item.Cell16 != null)
                {
                    Cell16 = (isSum16) ? (ZamienNaLiczbe(Cell16) + ZamienNaLiczbe(item.Cell16)).ToString("G17") : "-";
                }
            }

            // Each summed cell is rounded once, here, from its full G17 sum. Math.Round rounds a
            // midpoint to the even digit, so a sum of 2.25 at precision 1 becomes "2.2". Cells
            // that are not summed keep "-" or null unchanged.
            Cell1 = (isSum1 && Cell1 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell1), dokladnosc1) : Cell1;
            Cell2 = (isSum2 && Cell2 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell2), dokladnosc2) : Cell2;
            Cell3 = (isSum3 && Cell3 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell3), dokladnosc3) : Cell3;
            Cell4 = (isSum4 && Cell4 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell4), dokladnosc4) : Cell4;
            Cell5 = (isSum5 && Cell5 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell5), dokladnosc5) : Cell5;
            Cell6 = (isSum6 && Cell6 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell6), dokladnosc6) : Cell6;
            Cell7 = (isSum7 && Cell7 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell7), dokladnosc7) : Cell7;
            Cell8 = (isSum8 && Cell8 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell8), dokladnosc8) : Cell8;
            Cell9 = (isSum9 && Cell9 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell9), dokladnosc9) : Cell9;
            Cell10 = (isSum10 && Cell10 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell10), dokladnosc10) : Cell10;
            Cell11 = (isSum11 && Cell11 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell11), dokladnosc11) : Cell11;
            Cell12 = (isSum12 && Cell12 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell12), dokladnosc12) : Cell12;
            Cell13 = (isSum13 && Cell13 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell13), dokladnosc13) : Cell13;
            Cell14 = (isSum14 && Cell14 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell14), dokladnosc14) : Cell14;
            Cell15 = (isSum15 && Cell15 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell15), dokladnosc15) : Cell15;
            Cell16 = (isSum16 && Cell16 != null) ? ZamienNaTekst(ZamienNaLiczbe(Cell16), dokladnosc16) : Cell16;
        }

        /// <summary>
        /// Math.Round with no MidpointRounding argument rounds halves to even. The result prints
        /// without trailing zeros, so 3.0 at precision 2 gives "3". Math.Round throws
        /// ArgumentOutOfRangeException when dokladnosc is below 0 or above 15.
        /// </summary>
        private string ZamienNaTekst(double v, int dokladnosc)
        {
            return Math.Round(v, dokladnosc).ToString();
        }

        /// <summary>
        /// Any text that does not parse with the current culture, including null, "-" or "Err",
        /// counts as 0. TryParse sets dbl to 0 on failure, so such a cell adds nothing to a sum.
        /// </summary>
        private double ZamienNaLiczbe(string w)
        {
            double dbl = 0;
            double.TryParse(w, out dbl);

            return dbl;
        }

        /// <summary>
        /// Returns true when the column has no filter. When it has one, the value must equal an
        /// entry of LstFiltrStringiPoFiltrowaniu exactly, with the default case-sensitive string
        /// comparison.
        /// </summary>
        private bool CzySpelnaKryteriaFiltrow(string wartosc, Kolumna daneKolumny)
        {
            bool czyFiltrowane = daneKolumny.BCzyFiltr;
            ObservableCollection<string> filtry = daneKolumny.LstFiltrStringiPoFiltrowaniu;

            if (czyFiltrowane)
            {
                if (filtry.Contains(wartosc))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

            return false;
        }

        // Metoda zwraca wartość w kolumnie. Pdajemy atrybut i blok skąd bierzemy wartości kolumny, lub wstawiamy formułę
        private string DajWartosc(Kolumna daneKolumny, DaneBloku daneBloku, int licznikWierszy)
        {
            // The source is chosen in a fixed order: attribute, then formula, then Lp counter. A
            // column that is none of these gives "", and so does an attribute column whose name
            // matches no attribute of the block. Only the first attribute with a matching name is
            // used, because every switch branch returns.
            string dane = "";

            // Sprawdzamy czy kolumna ma przypisany atrybut
            if (daneKolumny.CzyAtrybut)
            {
                // Without CzyMnoznik the multiplier is 1, so the parsed value passes through
                // unchanged.
                double mnoznik = (daneKolumny.CzyMnoznik) ? daneKolumny.Mnoznik : 1;

                string nazwaAtrybutu = daneKolumny.NazwaAtrybutu;
                foreach (Atrybut atrybut in daneBloku.LstAtrybutow)
                {
                    if (atrybut.Nazwa == nazwaAtrybutu)
                    {
                        String value = atrybut.Wartosc;
                        eTypZmiennej typ = daneKolumny.TypZmiennej;

                        switch (typ)
                        {
                            // The parsed number times the multiplier is cast to int, which drops
                            // the fraction toward zero. With multiplier 10, "2.79" gives 27.9 and
                            // then "27"; with multiplier 1, "-1.5" gives "-1". Text that does not
                            // parse is returned as it is, without the multiplier.
                            case eTypZmiennej.Int:
                                {
                                    int intDane;

                                    if (double.TryParse(value, out double valWynikDouble))
                                    {
                                        intDane = (int)(valWynikDouble * mnoznik);
                                        return intDane.ToString();
                                    }
                                    else
                                    {
                                        return value;
                                    }

                                }
                            case eTypZmiennej.String:
                                {
                                    return value;
                                }
                            // The value is multiplied, then rounded to Dokladnosc only when
                            // CzyDokladnosc is set; otherwise it prints in full. Unparsable text
                            // such as "abc" is returned unchanged.
                            case eTypZmiennej.Double:
                                {
                                    if (double.TryParse(value, out double valWynikDouble))
                                    {
                                        valWynikDouble *= mnoznik;

                                        if (daneKolumny.CzyDokladnosc)
                                        {
                                            return Math.Round(valWynikDouble, daneKolumny.Dokladnosc).ToString();
                                        }

                                        return valWynikDouble.ToString();
                                    }
                                    else
                                    {
                                        return value;
                                    }
                                }
                            default:
                                {
                                    return value;
                                }
                        }
                    }
                }
            }
            else
            {
                // Sprawdzamy czy kolumna ma Formułę
                if (daneKolumny.CzyFormula)
                {
                    return ObliczFormuleIDajTekstDoZestawienia(daneKolumny, daneBloku);
                }
                else
                {
                    // Dodajemy kolumnę z numerem kolejnym.                    
                    if (daneKolumny.TypDanychWKolumnie == eTypDanychWKolumnie.Lp)
                    {
                        // The Lp column shows the licznikWierszy passed by the caller, as plain
                        // text.
                        return licznikWierszy.ToString();
                    }
                }
            }

            return dane;
        }

        /// <summary>
        /// Only the empty string is rejected; any other text goes on to substitution and
        /// evaluation.
        /// </summary>
        private bool CzyPoprawnaFormula(string form)
        {
            if (form == "")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Attribute ids in the formula are replaced by the block's attribute values. The result is
        /// read directly as a number or evaluated by DataTable.Compute, then rounded to the
        /// column's Dokladnosc. For example, formula "L*2" with attribute L = "1.5" becomes
        /// "1.5*2". That text does not parse as a number, so Compute evaluates it to 3, shown as
        /// "3". An empty formula gives "".
        /// </summary>
        private string ObliczFormuleIDajTekstDoZestawienia(Kolumna dK, DaneBloku dB)
        {
            string formula = dK.Formula;

            if (CzyPoprawnaFormula(formula))
            {
                int dokladnoscKolumny = dK.Dokladnosc;

                // Replacement is plain text. Longer ids go first, so an id contained in another,
                // for example "A" inside "A1", does not overwrite part of the longer one.
                foreach (Atrybut atr in dB.LstAtrybutow.OrderByDescending(a => a.IDAtrybutu.Length))
                {
                    // Replace changes every occurrence of the id anywhere in the text, not only
                    // whole words.
                    string nazwaAtrybutu = atr.IDAtrybutu;
                    formula = formula.Replace(nazwaAtrybutu, atr.Wartosc);
                }

                // A formula that is already a plain number after substitution, such as a lone
                // attribute id, is parsed and rounded without DataTable.
                if (double.TryParse(formula, out double doubleDane))
                {
                    double wynikObliczen = Math.Round(doubleDane, dokladnoscKolumny);
                    return wynikObliczen.ToString();
                }
                else
                {
                    // Compute with an empty filter evaluates the expression alone. Its result, of
                    // whatever type, is printed and then parsed with double.Parse. A non-numeric
                    // result, for example a boolean from a comparison, therefore also ends in the
                    // catch and gives "Err".
                    DataTable table = new DataTable();
                    try
                    {
                        doubleDane = double.Parse(table.Compute(formula, "").ToString());
                        double wynikObliczen = Math.Round(doubleDane, dokladnoscKolumny);
                        return wynikObliczen.ToString();
                    }
                    catch (Exception)
                    {
                        return "Err";
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Numbers 1 to 16 map to Cell1..Cell16, and a null cell comes back as null. Any other
        /// number, including 0 and 17, gives "", so Cell17 cannot be read this way.
        /// </summary>
        internal string DajWartoscDlaKolumny(int iNrKol)
        {
            switch (iNrKol) // Kolejno nr kolumn od 1-16
            {
                case 1:
                    return Cell1;
                case 2:
                    return Cell2;
                case 3:
                    return Cell3;
                case 4:
                    return Cell4;
                case 5:
                    return Cell5;
                case 6:
                    return Cell6;
                case 7:
                    return Cell7;
                case 8:
                    return Cell8;
                case 9:
                    return Cell9;
                case 10:
                    return Cell10;
                case 11:
                    return Cell11;
                case 12:
                    return Cell12;
                case 13:
                    return Cell13;
                case 14:
                    return Cell14;
                case 15:
                    return Cell15;
                case 16:
                    return Cell16;
                default:
                    return "";
            }
        }
    }
}
