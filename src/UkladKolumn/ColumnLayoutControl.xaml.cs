namespace CAD_ZestawienieBlokow.UkladKolumn
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using CAD_ZestawienieBlokow.Dane;
    using CAD_ZestawienieBlokow.Kolumny;
    using CAD_ZestawienieBlokow.Wynik;

    public partial class ColumnLayoutControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        // wiaze wielkosci kazdej z kolumn
        public KolekcjaKolumn ColumnSet;

        /// <summary>
        /// Source of block instances and of the selected block; reached mostly through the DDZB
        /// property, which also refreshes its lists.
        /// </summary>
        public DaneDoZestawieniaBlokow BlockDataStore;

        /// <summary>
        /// Raises PropertyChanged with the caller's member name unless a name is given; DDZB passes
        /// its name explicitly.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] String name = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Holds exactly one UkladKolumn, the single row of the layout grid. Code throughout reads
        /// and writes listUK[0], so the collection must never be left empty; UstawKolekcjeKolumn
        /// clears it and adds the replacement row right after.
        /// </summary>
        public ObservableCollection<UkladKolumn> listUK = new ObservableCollection<UkladKolumn>();

        /// <summary>
        /// Versions offered in comboBox1; filled by UstawKolekcjeKolumn from the exchange files
        /// that exist on disk.
        /// </summary>
        ObservableCollection<string> LstWersjaZestawieniaBloku = new ObservableCollection<string>();
        /// <summary>
        /// Version whose exchange file is read and written. It must be updated before
        /// comboBox1.SelectedItem is set, or the selection handler would treat the change as a user
        /// switch.
        /// </summary>
        public string WybranaWersjaZestawieniaBloku { get; set; }

        /// <summary>
        /// Setting the store raises PropertyChanged and then asks the new store to rebuild its list
        /// of all block instances, so LstDaneWszystkichBlokow is current before UstawKolekcjeKolumn
        /// or a redraw reads it.
        /// </summary>
        public DaneDoZestawieniaBlokow DDZB
        {
            get { return BlockDataStore; }
            set
            {
                BlockDataStore = value;
                OnPropertyChanged("DDZB");
                DDZB.PrzepiszListe_lstDaneWszystkichBlokow();
            }
        }

        /// <summary>
        /// Rows built without the filter step; refilled by DajLstWynikiBezFiltrowania each time a
        /// column's distinct values are needed.
        /// </summary>
        public ObservableCollection<Wiersz> lstWynikiBezFiltrowania = new ObservableCollection<Wiersz>();

        /// <summary>
        /// Bound to the results grid once in the constructor, so it is cleared and refilled in
        /// place rather than replaced, which keeps the binding alive.
        /// </summary>
        public ObservableCollection<Wiersz> lstWyniki = new ObservableCollection<Wiersz>();

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// In the shown code every one of these four events is raised with two empty strings; only
        /// the arguments' presence matters to subscribers here.
        /// </summary>
        public event Action<string, string> PokazanoWyniki;
        public event Action<string, string> ZmianaWariantu;
        public event Action<string, string> PokazOkno;
        public event Action<string, string> UkryjOkno;

        /// <summary>
        /// Starts with a default layout row and hides the control; it becomes visible only through
        /// UstawJakoWidoczne.
        /// </summary>
        public ColumnLayoutControl()
        {

            // The row is added before InitializeComponent, so listUK already has an element when
            // the grid is bound below.
            listUK.Add(new UkladKolumn());
            InitializeComponent();

            dataGrid.ItemsSource = listUK;


            dataGrid_Wyniki.ItemsSource = lstWyniki;


            UstawWidocznoscKolumnINaglowkiKolumn();



            // Hidden at start; the owner decides when to show the panel.
            this.Visibility = System.Windows.Visibility.Hidden;

        }
        /// <summary>
        /// Hands one column's definition to the external editor. Button names carry the two-digit
        /// grid column number at characters 1-2, for example "E03" gives column 3.
        /// </summary>
        private void Edit_OnClic(object sender, RoutedEventArgs e)
        {
            Button Btn = (Button)sender;

            System.Windows.Point pp = Btn.PointToScreen(new System.Windows.Point(0, 0));

            string nazwaPrzycisku = Btn.Name;

            // Block name, version, button name and the button's screen corner are written to the
            // registry before the external program is started, so they are in place while it runs.
            Rejestry.ZapiszDaneWRejestrach(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku,
                                            nazwaPrzycisku, pp.X, pp.Y);

            string sciezkaDoPlikuWymiany = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku);
            // A failed delete is only logged to the console; serialization still proceeds with the
            // same path.
            try { File.Delete(sciezkaDoPlikuWymiany); }
            catch (System.Exception ex)
            {
                Console.WriteLine("The deletion failed: {0}", ex.Message);
            }

            // The external program works on this file, so ColumnSet must be written before the
            // process starts.
            Serializer.SerializeObjectToXMLFile(ColumnSet, sciezkaDoPlikuWymiany);





            // The program is found by bare file name and started without the shell; if it cannot
            // start, the message box shows the error and the file written above is still read
            // back.
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.FileName = "DaneKolDoZestBlok.exe";
            processStartInfo.UseShellExecute = false;
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo))
                {
                    // Blocks the UI thread until the editor exits, so the reload below sees the
                    // edited file.
                    process.WaitForExit();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // ColumnSet is replaced by a new object here, so any Kolumna fetched earlier is no
            // longer part of it; the column is looked up again below.
            OdczytajDaneKolekcjiKolumnZPliku(sciezkaDoPlikuWymiany);


            // Same two-digit parse as above; a name whose characters 1-2 are not digits throws
            // FormatException.
            int iNrKolumny = Int32.Parse(nazwaPrzycisku.Substring(1, 2));

            var kolumna = DajKolumneZ_kolKol(iNrKolumny);

            // Only the header and the sortable flag are copied into listUK[0]. Filter, summing,
            // direction and priority stay owned by listUK[0] and flow into ColumnSet on the next
            // save.
            listUK[0].UstawNaglowek(iNrKolumny, kolumna.Naglowek1);

            listUK[0].UstawCzySortowana(iNrKolumny, kolumna.CzyAtrybutLubFormula);


            UstawWidocznoscKolumnINaglowkiKolumn();

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

        }


        /// <summary>
        /// Hands one column's filter to the external filter program, using the same registry,
        /// exchange file and wait-and-reload sequence as Edit_OnClic.
        /// </summary>
        private void Filtruj_Click(object sender, RoutedEventArgs e)
        {
            Button Btn = (Button)sender;

            System.Windows.Point pp = Btn.PointToScreen(new System.Windows.Point(0, 0));

            string nazwaPrzycisku = Btn.Name;

            Rejestry.ZapiszDaneWRejestrach(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku,
                                        nazwaPrzycisku, pp.X, pp.Y);

            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));

            var kolumna = DajKolumneZ_kolKol(intIDKol);



            // The values are taken at the column's display position, the same display-ordered
            // layout used to build the rows.
            var LstWszWart = DajListeWartosciDlaKolumny(dataGrid.Columns[intIDKol].DisplayIndex);

            // The stored value lists are reset to the current distinct values only when they
            // differ from them, so an unchanged column keeps its previous post-filter selection.
            if (kolumna.LstFiltrStringiAll.Count < LstWszWart.Count
                || !kolumna.LstFiltrStringiAll.SequenceEqual(LstWszWart))
            {
                kolumna.LstFiltrStringiAll = DajListeWartosciDlaKolumny(dataGrid.Columns[intIDKol].DisplayIndex);
                kolumna.LstFiltrStringiPoFiltrowaniu = DajListeWartosciDlaKolumny(dataGrid.Columns[intIDKol].DisplayIndex);
            }


            string sciezkaDoPlikuWymiany = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku);
            try { File.Delete(sciezkaDoPlikuWymiany); }
            catch (System.Exception ex)
            {
                Console.WriteLine("The deletion failed: {0}", ex.Message);
            }

            // Written after the value lists are updated, so the filter program sees the current
            // values.
            Serializer.SerializeObjectToXMLFile(ColumnSet, sciezkaDoPlikuWymiany);



            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            processStartInfo.UseShellExecute = false;
            processStartInfo.FileName = "Filtrowanie.exe";
            try
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo))
                {
                    process.WaitForExit();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }



            // Reloading replaces ColumnSet, which is why the column is fetched again as kolumna2
            // instead of reusing kolumna.
            OdczytajDaneKolekcjiKolumnZPliku(sciezkaDoPlikuWymiany);

            var kolumna2 = DajKolumneZ_kolKol(intIDKol);


            // Only the filter flag is mirrored into the layout row; the filter details stay in
            // ColumnSet.
            listUK[0].UstawCzyFiltr(intIDKol, kolumna2.BCzyFiltr);


            UstawWidocznoscKolumnINaglowkiKolumn();

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);


        }

        /// <summary>
        /// Clears a column's filter locally, with no external program and no file write: both value
        /// lists go back to every current distinct value and all filter conditions are emptied.
        /// </summary>
        private void UsunFiltruj_Click(object sender, RoutedEventArgs e)
        {
            string nazwaPrzycisku = ((Button)sender).Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));

            var kolumna = DajKolumneZ_kolKol(intIDKol);

            // Each call rebuilds the unfiltered rows and returns a new collection, so the two
            // lists are separate objects with equal content.
            kolumna.LstFiltrStringiAll = DajListeWartosciDlaKolumny(dataGrid.Columns[intIDKol].DisplayIndex);
            kolumna.LstFiltrStringiPoFiltrowaniu = DajListeWartosciDlaKolumny(dataGrid.Columns[intIDKol].DisplayIndex);

            // The flag is written to listUK[0] below, because Aktualizuj_kolKol_wg_listUK copies
            // it from there on the next save.
            kolumna.BCzyFiltr = false;
            kolumna.SFiltrLiczOperator1 = "";
            kolumna.SFiltrLiczOperator2 = "";
            kolumna.SFiltrLiczWartosc1 = "";
            kolumna.SFiltrLiczWartosc2 = "";
            kolumna.SFiltrSlowny = "";

            listUK[0].UstawCzyFiltr(intIDKol, kolumna.BCzyFiltr);
            UstawWidocznoscKolumnINaglowkiKolumn();

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

        }

        /// <summary>
        /// Toggles the sort direction of one column between ascending and descending.
        /// </summary>
        private void KierunekSorotowaniaKol_Click(object sender, RoutedEventArgs e)
        {
            string nazwaPrzycisku = ((Button)sender).Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));

            var kolKol_i = DajKolumneZ_kolKol(intIDKol);
            // Any value other than ascending becomes ascending, and ascending becomes descending.
            kolKol_i.KierunekSortowania = kolKol_i.KierunekSortowania == eKierunekSortowania.Rosnacy ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy;


            // The layout row stores the direction as a bool, true for ascending.
            listUK[0].UstawCzySortowanieRosnace(intIDKol, kolKol_i.KierunekSortowania == eKierunekSortowania.Rosnacy);

            UstawWidocznoscKolumnINaglowkiKolumn();

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

        }

        /// <summary>
        /// Raises the column's importance by lowering its priority number; 1 is the first sort key.
        /// </summary>
        private void WaznoscSortowaniaMinus_Click(object sender, RoutedEventArgs e)
        {
            string nazwaPrzycisku = ((Button)sender).Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));

            // ZmienKolejnoscSortowania clamps to 1..4 and swaps with the column that held the
            // target number.
            ZmienKolejnoscSortowania(intIDKol, -1);


            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);
        }

        private void WaznoscSortowaniaPlus_Click(object sender, RoutedEventArgs e)
        {
            string nazwaPrzycisku = ((Button)sender).Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));
            ZmienKolejnoscSortowania(intIDKol, 1);


            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

        }

        /// <summary>
        /// Removes a column: the grid column is hidden first, then its Kolumna is taken out of
        /// ColumnSet by ID.
        /// </summary>
        private void Delet_Click(object sender, RoutedEventArgs e)
        {
            string nazwaPrzycisku = ((Button)sender).Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));

            // The grid column stays and is only hidden; PokazPierwszaWolna can later reuse it for
            // a new column.
            UkryjKolumne(intIDKol);
            UsunKolumneZ_kolKol(intIDKol);

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);
        }


        /// <summary>
        /// Inserts a new column right after the clicked one, reusing the lowest-numbered hidden
        /// grid column.
        /// </summary>
        private void Dodaj_OnClic(object sender, RoutedEventArgs e)
        {
            Button Btn = (Button)sender;
            string nazwaPrzycisku = Btn.Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));

            int displayIndex = dataGrid.Columns[intIDKol].DisplayIndex;

            // Display index 16 is the last slot, where the new column's target index of 17 would
            // be out of range; the visible columns are first packed to the front so the clicked
            // column moves to an earlier slot.
            if (displayIndex == 16)
            {
                List<int> nrDisplayIndex = Daj_lstIntDispIndex();

                ZmienDisplayIndexWidocznychKolumn(nrDisplayIndex);
                displayIndex = dataGrid.Columns[intIDKol].DisplayIndex;
            }

            // Returns 0 when every grid column is visible, in which case nothing is added.
            int nrNowejKolumny = PokazPierwszaWolna();


            if (nrNowejKolumny > 0 && nrNowejKolumny < 17)
            {
                // The new column takes the grid column number as its ID and starts as an Lp column
                // of integer type with no attributes and empty headers.
                Kolumna kolKol_i = new Kolumna((eIDKolumny)nrNowejKolumny, eTypDanychWKolumnie.Lp, eTypZmiennej.Int, new List<string> { }, "", "");


                ColumnSet.LstKolumna.Add(kolKol_i);
                listUK[0].DodajKolumne(kolKol_i);



                // Places the new grid column directly after the clicked one; the DataGrid shifts
                // the columns after it.
                dataGrid.Columns[nrNowejKolumny].DisplayIndex = displayIndex + 1;

                // Visibility is refreshed before the list is reordered, because SortujLstKolWgID
                // keeps only columns that are visible in the grid.
                UstawWidocznoscKolumnINaglowkiKolumn();

                // LstKolumna follows the on-screen order, as after a drag.
                SortujLstKolWgID();
            }

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

        }

        /// <summary>
        /// Attached to both Checked and Unchecked; the new state is read from IsChecked.
        /// </summary>
        private void Sumowanie_Checked(object sender, RoutedEventArgs e)
        {
            // The column number comes from the check box name, in the same two-digit form as the
            // buttons.
            var poleWyboru = (CheckBox)sender;


            string nazwaPrzycisku = poleWyboru.Name;
            int intIDKol = int.Parse(nazwaPrzycisku.Substring(1, 2));
            var kolumna = DajKolumneZ_kolKol(intIDKol);

            // An indeterminate state (null) counts as unchecked.
            kolumna.CzySumowanie = poleWyboru.IsChecked == true;


            listUK[0].UstawCzySumowanie(intIDKol, kolumna.CzySumowanie);

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

        }

        /// <summary>
        /// Builds the results table from the current layout and shows it.
        /// </summary>
        private void bPrzerysuj_Click(object sender, RoutedEventArgs e)
        {

            // Saving first also copies listUK[0] settings into ColumnSet, so the rows below use
            // the current filter and sort settings.
            ZapiszUstawieniaDoPliku();


            // Collects the IDs of visible grid columns ordered by display index 1..16; for
            // example, visible columns 5 at display 1 and 2 at display 2 give [5, 2].
            List<int> lstNrWK = new List<int>();
            for (int i = 1; i < 17; i++)
            {
                for (int j = 1; j < 17; j++)
                {
                    if (i == dataGrid.Columns[j].DisplayIndex && dataGrid.Columns[j].Visibility == Visibility.Visible)
                    {
                        lstNrWK.Add(j);
                        break;
                    }
                }
            }

            // Result grid columns are 0-based: position 0 gets the first visible column's two
            // headers joined by a space.
            var lstK = ColumnSet.LstKolumna;

            int iNrKolIn = 0;
            foreach (int NrObecnKol in lstNrWK)
            {
                for (int i = 0; i < lstK.Count(); i++)
                {
                    if ((int)lstK[i].IDKolumny == NrObecnKol)
                    {
                        dataGrid_Wyniki.Columns[iNrKolIn].Header = lstK[i].Naglowek1 + " " + lstK[i].Naglowek2;
                        break;
                    }
                }

                iNrKolIn++;
            }

            List<Wiersz> lstWynikiNiesortowane = new List<Wiersz>();

            // iLP counts every instance of the selected block, including rows the filter drops, so
            // the number passed to Wiersz is the instance's position among all matching blocks.
            int iLP = 1;
            foreach (DaneBloku blok in DDZB.LstDaneWszystkichBlokow)
            {
                if (blok.Nazwa == DDZB.WybranyDaneBloku.Nazwa)
                {
                    // The last argument is true here; rows then report through czyIdzieDoWynikow
                    // whether they pass the filter.
                    var wiersz = new Wiersz(ColumnSet, blok, lstNrWK, iLP, true);

                    if (wiersz.czyIdzieDoWynikow)
                    {
                        lstWynikiNiesortowane.Add(wiersz);
                    }


                    iLP++;
                }
            }

            // SortujWyniki clears lstWyniki again before filling it; this clear also empties the
            // grid if sorting throws.
            lstWyniki.Clear();

            // Fills lstWyniki with the grouped and sorted rows and renumbers Lp columns.
            SortujWyniki(lstWynikiNiesortowane, lstNrWK);


            // The closing row is built from the already sorted results, so it must come after
            // SortujWyniki and is never part of the sort or the Lp numbering.
            lstWyniki.Add(new Wiersz(ColumnSet, lstWyniki, lstNrWK));

            // All 17 result columns are shown first, then those beyond the number of visible
            // layout columns are hidden; with 5 visible columns, positions 0..4 stay and 5..16 are
            // hidden.
            for (int i = 0; i < 17; i++)
            {
                dataGrid_Wyniki.Columns[i].Visibility = Visibility.Visible;
            }

            for (int i = lstNrWK.Count; i < 17; i++)
            {
                dataGrid_Wyniki.Columns[i].Visibility = Visibility.Hidden;
            }


            // Showing the results also raises PokazanoWyniki.
            UstawWidocznoscPodgladuIPrzyciskowEksportu(true);






        }

        /// <summary>
        /// Writes the current settings to the exchange file of the selected block and version.
        /// </summary>
        private void ZapiszUstawieniaDoPliku()
        {
            // Pulls filter, summing, direction and priority from listUK[0] into ColumnSet before
            // writing.
            Aktualizuj_kolKol_wg_listUK();

            string sciezkaDoPlikuWymiany = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku);

            // A failed delete is only logged; the file is then written over the same path.
            try { File.Delete(sciezkaDoPlikuWymiany); }
            catch (System.Exception ex)
            {
                Console.WriteLine("The deletion failed: {0}", ex.Message);
            }

            Serializer.SerializeObjectToXMLFile(ColumnSet, sciezkaDoPlikuWymiany);

        }

        /// <summary>
        /// Orders rows by up to three priority columns by nested grouping rather than a comparer.
        /// For example, first-key values B, A, B and second-key values 2, 1, 1 give groups A:[row
        /// 2] and B:[row 1, row 3], then B splits into 1:[row 3] and 2:[row 1], giving rows 2, 3,
        /// 1. Rows equal on all keys keep their input order.
        /// </summary>
        private void SortujWyniki(List<Wiersz> lstWynikiNiesortowane, List<int> lstNrWK)
        {
            List<bool> lstCzySortowac = new List<bool>();

            // Each list has 16 entries indexed by display position; positions beyond the visible
            // columns get neutral defaults (priority 4, precision 4, text, ascending).
            for (int i = 0; i < 16; i++)
            {
                lstCzySortowac.Add(lstNrWK.Count > i ? DajKolumneZ_kolKol(lstNrWK[i]).CzySortowac : false);
            }



            List<int> lstKolejnoscSortowania = new List<int>();
            for (int i = 0; i < 16; i++)
            {
                lstKolejnoscSortowania.Add(lstNrWK.Count > i ? DajKolumneZ_kolKol(lstNrWK[i]).KolejnoscSortowania : 4);
            }


            List<int> lstDokladnoscSortowania = new List<int>();
            for (int i = 0; i < 16; i++)
            {
                lstDokladnoscSortowania.Add(lstNrWK.Count > i ? DajKolumneZ_kolKol(lstNrWK[i]).Dokladnosc : 4);
            }

            List<eTypZmiennej> lstTypZmiennej = new List<eTypZmiennej>();
            for (int i = 0; i < 16; i++)
            {
                lstTypZmiennej.Add(lstNrWK.Count > i ? DajKolumneZ_kolKol(lstNrWK[i]).TypZmiennej : eTypZmiennej.String);
            }

            List<eKierunekSortowania> lstKierunekSortowania = new List<eKierunekSortowania>();
            for (int i = 0; i < 16; i++)
            {
                lstKierunekSortowania.Add(lstNrWK.Count > i ? DajKolumneZ_kolKol(lstNrWK[i]).KierunekSortowania : eKierunekSortowania.Rosnacy);
            }



            // FindIndex returns -1 when no column holds that priority, so the +1 turns "none" into
            // 0 and a found position into a 1-based position; priority 4 never becomes a key.
            int kol_Na_Ktorej_Jest_Priorytet_1 = lstKolejnoscSortowania.FindIndex(a => a == 1) + 1;
            int kol_Na_Ktorej_Jest_Priorytet_2 = lstKolejnoscSortowania.FindIndex(a => a == 2) + 1;
            int kol_Na_Ktorej_Jest_Priorytet_3 = lstKolejnoscSortowania.FindIndex(a => a == 3) + 1;

            // These defaults apply when a priority level has no column: precision 0, text
            // comparison and descending order.
            int dokladnoscSortowania_1 = 0;
            int dokladnoscSortowania_2 = 0;
            int dokladnoscSortowania_3 = 0;


            eTypZmiennej TypZmiennej_1 = eTypZmiennej.String;
            eTypZmiennej TypZmiennej_2 = eTypZmiennej.String;
            eTypZmiennej TypZmiennej_3 = eTypZmiennej.String;


            eKierunekSortowania kierunekSortowania_1 = eKierunekSortowania.Malejacy;
            eKierunekSortowania kierunekSortowania_2 = eKierunekSortowania.Malejacy;
            eKierunekSortowania kierunekSortowania_3 = eKierunekSortowania.Malejacy;


            if (kol_Na_Ktorej_Jest_Priorytet_1 > 0)
            {
                dokladnoscSortowania_1 = lstDokladnoscSortowania[kol_Na_Ktorej_Jest_Priorytet_1 - 1];
                TypZmiennej_1 = lstTypZmiennej[kol_Na_Ktorej_Jest_Priorytet_1 - 1];
                kierunekSortowania_1 = lstKierunekSortowania[kol_Na_Ktorej_Jest_Priorytet_1 - 1];
            }

            if (kol_Na_Ktorej_Jest_Priorytet_2 > 0)
            {
                dokladnoscSortowania_2 = lstDokladnoscSortowania[kol_Na_Ktorej_Jest_Priorytet_2 - 1];
                TypZmiennej_2 = lstTypZmiennej[kol_Na_Ktorej_Jest_Priorytet_2 - 1];
                kierunekSortowania_2 = lstKierunekSortowania[kol_Na_Ktorej_Jest_Priorytet_2 - 1];
            }

            if (kol_Na_Ktorej_Jest_Priorytet_3 > 0)
            {
                dokladnoscSortowania_3 = lstDokladnoscSortowania[kol_Na_Ktorej_Jest_Priorytet_3 - 1];
                TypZmiennej_3 = lstTypZmiennej[kol_Na_Ktorej_Jest_Priorytet_3 - 1];
                kierunekSortowania_3 = lstKierunekSortowania[kol_Na_Ktorej_Jest_Priorytet_3 - 1];
            }


            // Level 1: the ordered distinct keys of the first priority column, each turned into
            // the group of rows holding that key.
            var lst_bloki_sort1 = DAJ_lstStr_dla_ki(lstWynikiNiesortowane, kierunekSortowania_1, kol_Na_Ktorej_Jest_Priorytet_1, TypZmiennej_1, dokladnoscSortowania_1);

            List<List<Wiersz>> bloki_po_sort1 = new List<List<Wiersz>>();

            foreach (string str_in in lst_bloki_sort1)
            {
                var blok1po = WybierzOdpowiednieWiersze(lstWynikiNiesortowane, kol_Na_Ktorej_Jest_Priorytet_1, str_in, TypZmiennej_1, dokladnoscSortowania_1);

                bloki_po_sort1.Add(blok1po);

            }


            // Level 2 splits each level-1 group by the second key, keeping the level-1 group
            // order.
            List<List<Wiersz>> bloki_po_sort2 = new List<List<Wiersz>>();

            foreach (List<Wiersz> blok1_po in bloki_po_sort1)
            {
                var blok1po_sort2 = DAJ_lstStr_dla_ki(blok1_po, kierunekSortowania_2, kol_Na_Ktorej_Jest_Priorytet_2, TypZmiennej_2, dokladnoscSortowania_2);

                foreach (string str_in in blok1po_sort2)
                {
                    var blok2po = WybierzOdpowiednieWiersze(blok1_po, kol_Na_Ktorej_Jest_Priorytet_2, str_in, TypZmiennej_2, dokladnoscSortowania_2);

                    bloki_po_sort2.Add(blok2po);
                }
            }

            // Level 3 splits each level-2 group the same way, so the concatenated groups give the
            // final order.
            List<List<Wiersz>> bloki_po_sort3 = new List<List<Wiersz>>();

            foreach (List<Wiersz> blok2_po in bloki_po_sort2)
            {
                var blok2po_sort3 = DAJ_lstStr_dla_ki(blok2_po, kierunekSortowania_3, kol_Na_Ktorej_Jest_Priorytet_3, TypZmiennej_3, dokladnoscSortowania_3);

                foreach (string str_in in blok2po_sort3)
                {
                    var blok3po = WybierzOdpowiednieWiersze(blok2_po, kol_Na_Ktorej_Jest_Priorytet_3, str_in, TypZmiennej_3, dokladnoscSortowania_3);

                    bloki_po_sort3.Add(blok3po);
                }
            }


            // Cleared here as well because the caller may pass in a list independent of lstWyniki;
            // the groups are then appended in order.
            lstWyniki.Clear();

            foreach (List<Wiersz> blok3_po in bloki_po_sort3)
            {


                foreach (Wiersz wi_in in blok3_po)
                {
                    lstWyniki.Add(wi_in);
                }
            }


            // Marks the display positions whose column is of Lp type; those cells get a running
            // number.
            List<bool> lstNumerDoWstawienia = new List<bool>();

            for (int i = 0; i < 16; i++)
            {
                lstNumerDoWstawienia.Add(lstNrWK.Count <= i ? false : DajKolumneZ_kolKol(lstNrWK[i]).TypDanychWKolumnie == eTypDanychWKolumnie.Lp);
            }



            // Numbers start at 1 in the final sorted order, replacing whatever Wiersz put there;
            // with an Lp column first, sorted rows read 1, 2, 3 regardless of their instance
            // number.
            int iNrw = 1;
            foreach (Wiersz wii in lstWyniki)
            {
                wii.Cell1 = lstNumerDoWstawienia[0] ? iNrw.ToString() : wii.Cell1;
                wii.Cell2 = lstNumerDoWstawienia[1] ? iNrw.ToString() : wii.Cell2;
                wii.Cell3 = lstNumerDoWstawienia[2] ? iNrw.ToString() : wii.Cell3;
                wii.Cell4 = lstNumerDoWstawienia[3] ? iNrw.ToString() : wii.Cell4;
                wii.Cell5 = lstNumerDoWstawienia[4] ? iNrw.ToString() : wii.Cell5;
                wii.Cell6 = lstNumerDoWstawienia[5] ? iNrw.ToString() : wii.Cell6;
                wii.Cell7 = lstNumerDoWstawienia[6] ? iNrw.ToString() : wii.Cell7;
                wii.Cell8 = lstNumerDoWstawienia[7] ? iNrw.ToString() : wii.Cell8;

                wii.Cell9 = lstNumerDoWstawienia[8] ? iNrw.ToString() : wii.Cell9;
                wii.Cell10 = lstNumerDoWstawienia[9] ? iNrw.ToString() : wii.Cell10;
                wii.Cell11 = lstNumerDoWstawienia[10] ? iNrw.ToString() : wii.Cell11;
                wii.Cell12 = lstNumerDoWstawienia[11] ? iNrw.ToString() : wii.Cell12;
                wii.Cell13 = lstNumerDoWstawienia[12] ? iNrw.ToString() : wii.Cell13;
                wii.Cell14 = lstNumerDoWstawienia[13] ? iNrw.ToString() : wii.Cell14;
                wii.Cell15 = lstNumerDoWstawienia[14] ? iNrw.ToString() : wii.Cell15;
                wii.Cell16 = lstNumerDoWstawienia[15] ? iNrw.ToString() : wii.Cell16;
                iNrw++;
            }

        }

        /// <summary>
        /// Returns the rows whose value in column ki equals strKi. Text is compared exactly.
        /// Numbers are compared after parsing both sides, so "5" and "5.0" fall into the same
        /// group; the row's value is first truncated (Int) or rounded to dokladnosc (Double), as
        /// the group keys are.
        /// </summary>
        private List<Wiersz> WybierzOdpowiednieWiersze(List<Wiersz> lstWynikiNiesortowane, int ki, string strKi, eTypZmiennej tz, int dokladnosc)
        {
            List<Wiersz> blokwtymsamym = new List<Wiersz>();

            foreach (Wiersz wii in lstWynikiNiesortowane)
            {
                string wartosc = wii.DajWartoscDlaKolumny(ki);

                if (tz == eTypZmiennej.String)
                {

                    if (wartosc == strKi)
                    {
                        blokwtymsamym.Add(wii);
                    }

                }

                else
                {
                    // For Int the cast truncates toward zero, so "7.9" gives 7 and "-7.9" gives
                    // -7, matching the keys built by DAJ_lstStr_dla_ki; text that does not parse
                    // counts as 0.
                    double liczbaWiersza = (tz == eTypZmiennej.Int) ? (int)stringToDouble(wartosc) : Math.Round(stringToDouble(wartosc), dokladnosc);
                    double liczbaKlucza = stringToDouble(strKi);

                    if (liczbaWiersza == liczbaKlucza)
                    {
                        blokwtymsamym.Add(wii);
                    }

                }


            }

            return blokwtymsamym;
        }

        /// <summary>
        /// Returns the distinct values of column ki in the order the groups should appear. Int
        /// columns are parsed, truncated and sorted numerically; text that is no number counts as
        /// 0. For example, "10", "9", "10" gives "9", "10", where a text sort would give "10", "9".
        /// Double columns are sorted numerically and written back rounded to dokladnosc places.
        /// Each key appears once, so "5" and "5.0" give one group. Text columns are sorted as text.
        /// </summary>
        private List<string> DAJ_lstStr_dla_ki(List<Wiersz> lstWynikiNiesortowane, eKierunekSortowania kierSort, int ki, eTypZmiennej typZmiennej, int dokladnosc)
        {
            List<string> lstWartosci = new List<string>();


            foreach (Wiersz wii in lstWynikiNiesortowane)
            {
                var wartosc = wii.DajWartoscDlaKolumny(ki);

                // Raw values are first deduplicated by exact string equality, before any numeric
                // handling.
                if (lstWartosci.Any(s => s == wartosc) == false)
                {
                    lstWartosci.Add(wartosc);
                }



            }

            switch (typZmiennej)
            {
                case eTypZmiennej.Int:


                    List<int> lstInt = new List<int>();

                    foreach (string str in lstWartosci)
                    {
                        double d1 = stringToDouble(str);
                        // The cast truncates, so "3.2" and "3.9" both become the key 3 and fall
                        // into one group.
                        int i1 = (int)d1;
                        if (lstInt.Contains(i1) == false)
                        {
                            lstInt.Add(i1);
                        }
                    }

                    lstInt.Sort();

                    lstWartosci.Clear();

                    foreach (int intim in lstInt)
                    {
                        lstWartosci.Add(intim.ToString());
                    }
                    break;
                case eTypZmiennej.Double:

                    List<double> lstDouble = new List<double>();
                    foreach (string str in lstWartosci)
                    {

                        lstDouble.Add(stringToDouble(str));
                    }

                    // Sorting happens on the full doubles; rounding to dokladnosc comes after, and
                    // duplicates that rounding creates are kept only once.
                    lstDouble.Sort();
                    lstWartosci.Clear();
                    foreach (double doubl in lstDouble)
                    {
                        string klucz = DoubleToString(doubl, dokladnosc);
                        if (lstWartosci.Contains(klucz) == false)
                        {
                            lstWartosci.Add(klucz);
                        }
                    }

                    break;
                case eTypZmiennej.String:

                    // Default string comparison, which follows the current culture rather than
                    // ordinal order.
                    lstWartosci.Sort();

                    break;

            }

            // Descending order is the ascending result reversed.
            if (kierSort == eKierunekSortowania.Malejacy)
            {
                lstWartosci.Reverse();
            }

            return lstWartosci;
        }

        /// <summary>
        /// Rounds and formats with the current culture, the same culture stringToDouble parses
        /// with, so the keys read back to the rounded value.
        /// </summary>
        string DoubleToString(double doub, int dokladnosc)
        {
            return Math.Round(doub, dokladnosc).ToString();
        }

        /// <summary>
        /// Parses with the current culture; empty, null or non-numeric text gives 0, so such values
        /// group with a real 0.
        /// </summary>
        public double stringToDouble(string str)
        {
            double wynik = 0;

            if (double.TryParse(str, out wynik))
            {
                return wynik;
            }

            return 0.0;
        }




        /// <summary>
        /// Copies the four settings edited in the layout row into the matching Kolumna, looked up
        /// by the numeric ID. listUK[0] is what the layout grid is bound to, so its values are
        /// taken as current.
        /// </summary>
        private void Aktualizuj_kolKol_wg_listUK()
        {
            foreach (var item in ColumnSet.LstKolumna)
            {
                item.BCzyFiltr = listUK[0].DajCzyFiltr((int)item.IDKolumny);

                item.CzySumowanie = listUK[0].DajCzySumowanie((int)item.IDKolumny);

                item.KierunekSortowania = listUK[0].DajKierunekSortowania((int)item.IDKolumny);

                item.KolejnoscSortowania = listUK[0].DajKolejnoscSortowaniaDla((int)item.IDKolumny);
            }


        }

        /// <summary>
        /// Reads a public property by name through reflection; a name with no such property makes
        /// GetProperty return null and the call throw.
        /// </summary>
        public static object GetPropValue(object src, string propName)
        {
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }

        /// <summary>
        /// Each row becomes one line with a tab after every non-null cell; a null cell that a later
        /// value follows still gets its tab, so the columns stay aligned.
        /// </summary>
        public void ExportResultsToClipboard()
        {
            // The list starts with the two header rows, followed by the result rows.
            var wynikiZeStratami = DAJ_lstWynikiZNaglowkami();

            var sb = new System.Text.StringBuilder();

            foreach (var wiersz in wynikiZeStratami)
            {
                // wlasciwosci Cell1-Cell17 z modelu Wiersz
                string wierszText = "";
                string pominiete = "";

                foreach (var propName in new[] { "Cell1", "Cell2", "Cell3", "Cell4", "Cell5", "Cell6", "Cell7", "Cell8", "Cell9", "Cell10", "Cell11", "Cell12", "Cell13", "Cell14", "Cell15", "Cell16", "Cell17" })
                {
                    // Cell1..Cell17 are read by name, so the export covers Cell17 even though the
                    // headers fill only Cell1..Cell16.
                    var val = GetPropValue(wiersz, propName);
                    if (val != null)
                    {
                        wierszText += pominiete + val + "\t";
                        pominiete = "";
                    }
                    else
                    {
                        pominiete += "\t";
                    }
                }
                // Trailing null cells add nothing; for cells "a", null, "b", null the line is "a",
                // tab, tab, "b", tab.
                sb.AppendLine(wierszText);
            }

            // The clipboard is cleared before the text is set.
            System.Windows.Clipboard.Clear();
            System.Windows.Clipboard.SetDataObject(sb.ToString());
            System.Windows.MessageBox.Show("Tabelę zapisano do schowka", "Zestawienie bloków", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }

        /// <summary>
        /// Any export error, including clipboard failures, is shown with its full exception text
        /// instead of escaping the handler.
        /// </summary>
        private void WstawDoSchowka_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ExportResultsToClipboard();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Błąd eksportu:\n\n" + ex.ToString(), "TallaTix", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Hides the owner's window while the table is drawn and shows it again afterwards, through
        /// the two events; both are invoked directly, so handlers must be attached before this is
        /// used.
        /// </summary>
        private void WstawDoRysunku_Click(object sender, RoutedEventArgs e)
        {
            UkryjOkno.Invoke("", "");
            
            // The table passed includes the two header rows before the results.
            RysowanieWRysunku.RysujTabele(DAJ_lstWynikiZNaglowkami());

            PokazOkno.Invoke("", "");

        }

        /// <summary>
        /// Builds the table for export: a row of first headers, a row of second headers, then the
        /// current results.
        /// </summary>
        private ObservableCollection<Wiersz> DAJ_lstWynikiZNaglowkami()
        {
            ObservableCollection<Wiersz> lstWierszy = new ObservableCollection<Wiersz>();

            // Headers are taken in LstKolumna order, which matches the screen only because
            // SortujLstKolWgID keeps that list in display order; cells beyond the column count
            // stay at their defaults.
            Wiersz NaglowekNaEcran = new Wiersz();


            if(ColumnSet.LstKolumna.Count >0)
                NaglowekNaEcran.Cell1 = ColumnSet.LstKolumna[0].Naglowek1;

            if (ColumnSet.LstKolumna.Count > 1)
                NaglowekNaEcran.Cell2 = ColumnSet.LstKolumna[1].Naglowek1;

            if (ColumnSet.LstKolumna.Count > 2)
                NaglowekNaEcran.Cell3 = ColumnSet.LstKolumna[2].Naglowek1;

            if (ColumnSet.LstKolumna.Count > 3)
                NaglowekNaEcran.Cell4 = ColumnSet.LstKolumna[3].Naglowek1;

            if (ColumnSet.LstKolumna.Count > 4)
                NaglowekNaEcran.Cell5 = ColumnSet.LstKolumna[4].Naglowek1;

            if (ColumnSet.LstKolumna.Count > 5)
                NaglowekNaEcran.Cell6 = ColumnSet.LstKolumna[5].Naglowek1;

            if (ColumnSet.LstKolumna.Count > 6)
                NaglowekNaEcran.Cell7 = ColumnSet.LstKolumna[6].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 7)
                NaglowekNaEcran.Cell8 = ColumnSet.LstKolumna[7].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 8)
                NaglowekNaEcran.Cell9 = ColumnSet.LstKolumna[8].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 9)
                NaglowekNaEcran.Cell10 = ColumnSet.LstKolumna[9].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 10)
                NaglowekNaEcran.Cell11 = ColumnSet.LstKolumna[10].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 11)
                NaglowekNaEcran.Cell12 = ColumnSet.LstKolumna[11].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 12)
                NaglowekNaEcran.Cell13 = ColumnSet.LstKolumna[12].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 13)
                NaglowekNaEcran.Cell14 = ColumnSet.LstKolumna[13].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 14)
                NaglowekNaEcran.Cell15 = ColumnSet.LstKolumna[14].Naglowek1;
            if (ColumnSet.LstKolumna.Count > 15)
                NaglowekNaEcran.Cell16 = ColumnSet.LstKolumna[15].Naglowek1;


            // Second header row, built the same way from Naglowek2.
            Wiersz NaglowekNaRys = new Wiersz();


            if (ColumnSet.LstKolumna.Count > 0)

                NaglowekNaRys.Cell1 = ColumnSet.LstKolumna[0].Naglowek2;

            if (ColumnSet.LstKolumna.Count > 1)
                NaglowekNaRys.Cell2 = ColumnSet.LstKolumna[1].Naglowek2;

            if (ColumnSet.LstKolumna.Count > 2)
                NaglowekNaRys.Cell3 = ColumnSet.LstKolumna[2].Naglowek2;

            if (ColumnSet.LstKolumna.Count > 3)
                NaglowekNaRys.Cell4 = ColumnSet.LstKolumna[3].Naglowek2;

            if (ColumnSet.LstKolumna.Count > 4)
                NaglowekNaRys.Cell5 = ColumnSet.LstKolumna[4].Naglowek2;

            if (ColumnSet.LstKolumna.Count > 5)
                NaglowekNaRys.Cell6 = ColumnSet.LstKolumna[5].Naglowek2;

            if (ColumnSet.LstKolumna.Count > 6)
                NaglowekNaRys.Cell7 = ColumnSet.LstKolumna[6].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 7)
                NaglowekNaRys.Cell8 = ColumnSet.LstKolumna[7].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 8)
                NaglowekNaRys.Cell9 = ColumnSet.LstKolumna[8].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 9)
                NaglowekNaRys.Cell10 = ColumnSet.LstKolumna[9].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 10)
                NaglowekNaRys.Cell11 = ColumnSet.LstKolumna[10].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 11)
                NaglowekNaRys.Cell12 = ColumnSet.LstKolumna[11].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 12)
                NaglowekNaRys.Cell13 = ColumnSet.LstKolumna[12].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 13)
                NaglowekNaRys.Cell14 = ColumnSet.LstKolumna[13].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 14)
                NaglowekNaRys.Cell15 = ColumnSet.LstKolumna[14].Naglowek2;
            if (ColumnSet.LstKolumna.Count > 15)
                NaglowekNaRys.Cell16 = ColumnSet.LstKolumna[15].Naglowek2;






            // The result rows are the same objects as in lstWyniki, not copies.
            lstWierszy.Add(NaglowekNaEcran);
            lstWierszy.Add(NaglowekNaRys);

            foreach (Wiersz wii in lstWyniki)
            {
                lstWierszy.Add(wii);
            }

            return lstWierszy;

        }


        /// <summary>
        /// After a drag, LstKolumna is reordered to the new display order so exports and headers
        /// follow the screen.
        /// </summary>
        private void dataGrid_ColumnReordered(object sender, DataGridColumnEventArgs e)
        {

            SortujLstKolWgID();
        }

        /// <summary>
        /// Nearly every change calls this with false, so stale results are hidden until the next
        /// redraw.
        /// </summary>
        internal void UstawWidocznoscPodgladuIPrzyciskowEksportu(bool v)
        {
            if (v)
            {
                grupaWYniki.Visibility = System.Windows.Visibility.Visible;
                // The event is raised only when the results are shown, and only if something
                // subscribed.
                PokazanoWyniki?.Invoke("", "");
            }
            else
            {
                grupaWYniki.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        internal int DajWysokosc()
        {
            // 25 per row, with two extra rows, plus 610 for the rest of the panel, capped at 900;
            // 5 rows give 7 × 25 + 610 = 785, and 12 rows give 960, which becomes 900.
            int WysokoscTablelki = (lstWyniki.Count + 2) * 25 + 510 + 100;
            if (WysokoscTablelki > 900)
            {
                WysokoscTablelki = 900;
            }

            return WysokoscTablelki;
        }

        internal int DajSzerokosc()
        {
            // 100 per column plus 80, never below 700; 5 columns give 580, raised to 700, and 8
            // columns give 880.
            int dl1 = ColumnSet.LstKolumna.Count * 100 + 80;
            int len = Math.Max(dl1, 700);
            return len;
        }

        private void UstawWidocznoscKolumnINaglowkiKolumn()
        {
            // Grid column 0 is left alone; only columns 1..16 take visibility and headers from the
            // layout row.
            for (int i = 1; i < 17; i++)
            {
                dataGrid.Columns[i].Visibility = listUK[0].DajWidocznoscKolumny(i);
            }

            dataGrid.Columns[1].Header = listUK[0].NK1;
            dataGrid.Columns[2].Header = listUK[0].NK2;
            dataGrid.Columns[3].Header = listUK[0].NK3;
            dataGrid.Columns[4].Header = listUK[0].NK4;

            dataGrid.Columns[5].Header = listUK[0].NK5;
            dataGrid.Columns[6].Header = listUK[0].NK6;
            dataGrid.Columns[7].Header = listUK[0].NK7;
            dataGrid.Columns[8].Header = listUK[0].NK8;

            dataGrid.Columns[9].Header = listUK[0].NK9;
            dataGrid.Columns[10].Header = listUK[0].NK10;
            dataGrid.Columns[11].Header = listUK[0].NK11;
            dataGrid.Columns[12].Header = listUK[0].NK12;

            dataGrid.Columns[13].Header = listUK[0].NK13;
            dataGrid.Columns[14].Header = listUK[0].NK14;
            dataGrid.Columns[15].Header = listUK[0].NK15;
            dataGrid.Columns[16].Header = listUK[0].NK16;


        }

        private void UkryjKolumne(int iKol)
        {
            ///  uzyta jest kolumna o indexie iKol, ukrywamy jej wyglad
            dataGrid.Columns[iKol].Visibility = Visibility.Hidden;

            ///  i ukrywamy funkcyjnosc
            listUK[0].UstawWidocznosc(iKol, Visibility.Hidden);
        }

        /// <summary>
        /// Loads, or creates, the column set for the selected block and the given version, makes it
        /// the current version and rebuilds the layout row.
        /// </summary>
        public void UstawKolekcjeKolumn(string wersja = "01")
        {
            // With no data store nothing happens, not even the grid refresh.
            if (DDZB != null)
            {
                foreach (var item in DDZB.LstDaneBlokowBezPowtorzen)
                {
                    // Only the first entry whose name matches the selected block is used; the
                    // break below ends the search.
                    if (item.Nazwa == DDZB.WybranyDaneBloku.Nazwa)
                    {

                        // Versions are those "01".."09" whose exchange file exists for this block.
                        var lstIstniejacychWersji = DAJ_LST_WERSJI();

                        comboBox1.ItemsSource = LstWersjaZestawieniaBloku;

                        LstWersjaZestawieniaBloku.Clear();
                        foreach (var istniejacaWersja in lstIstniejacychWersji)
                        {
                            LstWersjaZestawieniaBloku.Add(istniejacaWersja);
                        }

                        // "01" is always offered, even before its file exists.
                        if(LstWersjaZestawieniaBloku.Count == 0)
                        {
                            LstWersjaZestawieniaBloku.Add("01");
                        }

                        // A requested version with no file yet, such as a newly added one, is
                        // added to the list so it can be selected.
                        if(!LstWersjaZestawieniaBloku.Contains(wersja))
                        {
                            LstWersjaZestawieniaBloku.Add(wersja);
                        }

                        // Set before SelectedItem so that the selection handler finds the same
                        // version and does not save and reload again.
                        WybranaWersjaZestawieniaBloku = wersja;

                        comboBox1.SelectedItem = WybranaWersjaZestawieniaBloku;



                        ///check czy jest plik dla wybranej wersji

                        string sciezkaDoPlikuWymiany = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku);

                        // The registry entry carries no button name and a zero position here.
                        Rejestry.ZapiszDaneWRejestrach(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku, "", 0, 0);

                        
                        // An existing file is loaded and checked against the block's current
                        // attribute list; otherwise a new set is built from those attributes.
                        if (File.Exists(sciezkaDoPlikuWymiany))
                        {
                            ColumnSet = Serializer.DeserializeXMLFileToObject<KolekcjaKolumn>(sciezkaDoPlikuWymiany);
                            ColumnSet.SprawdzCzyListaAtrybutowAktualna(DDZB.WybranyDaneBloku.LstAtrybutow);
                        }
                        else
                        {
                            ColumnSet = new KolekcjaKolumn(DDZB.WybranyDaneBloku.LstAtrybutow);
                        }
                        // The file is removed and rewritten below, so after this call the
                        // version's file always exists and DAJ_LST_WERSJI will list it.
                        try { File.Delete(sciezkaDoPlikuWymiany); }
                        catch (System.Exception ex)
                        {
                            Console.WriteLine("The deletion failed: {0}", ex.Message);
                        }

                        // IDs are renumbered K1, K2, ... in list order before saving, so list
                        // position and ID agree again.
                        UstawIdDoKolumnPoKolei();


                        Serializer.SerializeObjectToXMLFile(ColumnSet, sciezkaDoPlikuWymiany);

                        // The old layout row is replaced by one built from the new set, keeping
                        // listUK at exactly one element.
                        listUK.Clear();
                        listUK.Add(new UkladKolumn(ColumnSet));

                        break;
                    }
                }

                dataGrid.ItemsSource = listUK;

                // The IDs follow list order now, so the grid columns go back to positions 1..16;
                // the headers follow LstKolumna and the cells the display order, and they agree.
                for (int i = 1; i < 17; i++)
                {
                    dataGrid.Columns[i].DisplayIndex = i;
                }

                UstawWidocznoscKolumnINaglowkiKolumn();

            }
        }

        /// <summary>
        /// Checks the nine fixed version names in order and returns those with an existing file, in
        /// ascending order.
        /// </summary>
        private List<string> DAJ_LST_WERSJI()
        {
            List<string> wynik = new List<string>();
            List<string> lstUklKolp = new List<string>() { "01", "02", "03", "04", "05", "06", "07", "08", "09" };

            foreach (var item in lstUklKolp)
            {
                string sktPlk = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, item);

                if (File.Exists(sktPlk))
                {
                    wynik.Add(item);
                }
            }

            return wynik;
        }

        /// <summary>
        /// sprkawdza ktora wersja nie istnieje in sciezka
        /// </summary>
        /// <returns></returns>
        private string DAJ_PIERWSZA_WALNA_WERSJE()
        {

            // Returns the first version name with no file; when all nine exist it warns and falls
            // back to "01", which then reopens version 01.
            List<string> lstUklKolp = new List<string>() { "01", "02", "03", "04", "05", "06", "07", "08", "09" };

            foreach (var item in lstUklKolp)
            {
                string sktPlk = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, item);

                if (File.Exists(sktPlk) == false)
                {
                    return item;
                }

            }

            MessageBox.Show("Zbyt wiele wersji. Nie można dodać kolejnej", "Zestawienie bloków",
                                                 MessageBoxButton.OK, MessageBoxImage.Warning);

            return "01";
        }

        /// <summary>
        /// Assigns IDs by list position: the first column gets K1, the second K2. The fixed list
        /// has 16 entries, so this relies on the set holding at most 16 columns.
        /// </summary>
        void UstawIdDoKolumnPoKolei()
        {
            List<eIDKolumny> lstKol = new List<eIDKolumny>() { eIDKolumny.K1, eIDKolumny.K2, eIDKolumny.K3, eIDKolumny.K4, eIDKolumny.K5, eIDKolumny.K6, eIDKolumny.K7, eIDKolumny.K8
                , eIDKolumny.K9, eIDKolumny.K10, eIDKolumny.K11, eIDKolumny.K12, eIDKolumny.K13, eIDKolumny.K14, eIDKolumny.K15, eIDKolumny.K16};

            for (int i = 0; i < ColumnSet.LstKolumna.Count; i++)
            {
                ColumnSet.LstKolumna[i].IDKolumny = lstKol[i];
            }
        }

        /// <summary>
        /// Removes the column with that ID if one exists; an unknown ID leaves the set unchanged.
        /// </summary>
        void UsunKolumneZ_kolKol(int intIDKol)
        {
            var kolumnaDOUsuniecia = DajKolumneZ_kolKol(intIDKol);


            if (kolumnaDOUsuniecia != null)
            {
                ColumnSet.LstKolumna.Remove(kolumnaDOUsuniecia);
            }
        }

        /// <summary>
        /// Linear search by numeric ID; returns the first match or null when none matches.
        /// </summary>
        Kolumna DajKolumneZ_kolKol(int intIDKol)
        {
            Kolumna kolumnaa = null;

            foreach (var item in ColumnSet.LstKolumna)
            {
                if ((int)item.IDKolumny == intIDKol)
                {
                    kolumnaa = item;
                    return kolumnaa;
                }
            }

            return kolumnaa;
        }

        /// <summary>
        /// Returns the lowest-numbered hidden grid column, not the leftmost on screen, or 0 when
        /// every column 1..16 is visible.
        /// </summary>
        int PokazPierwszaWolna()
        {
            for (int i = 1; i < 17; i++)
            {
                if (dataGrid.Columns[i].Visibility == System.Windows.Visibility.Hidden)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds LstKolumna in display order from the grid; IDs are not renumbered here, only
        /// the list order changes.
        /// </summary>
        private void SortujLstKolWgID()
        {
            // One slot per display index 0..16; 99 marks an empty slot.
            List<int> pr = new List<int> { 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };

            int iKol_i = 0;
            foreach (var item in dataGrid.Columns)
            {
                var displ = item.DisplayIndex;
                var widoczn = item.Visibility == System.Windows.Visibility.Visible;
                // Column 0 and hidden columns are skipped, so Kolumna entries whose grid column is
                // hidden are dropped from the list. For example, column 3 visible at display 1 and
                // column 1 at display 2 give the list [K3, K1].
                if(displ > 0)
                if (widoczn)
                {
                    pr[displ] = iKol_i;
                }

                iKol_i++;
            }

            var posortowaneKolumny = new ObservableCollection<Kolumna>();

            // Slots are read in display order and each grid column number is resolved to its
            // Kolumna through the ID.
            foreach (var indx in pr)
            {

                if (indx < 99)
                {
                    Kolumna kol = DajKolumneZ_kolKol(indx);
                    posortowaneKolumny.Add(kol);
                }
            }

            // The list is cleared and refilled in place, so references to LstKolumna stay valid.
            ColumnSet.LstKolumna.Clear();

            foreach (var kolumna in posortowaneKolumny)
            {
                ColumnSet.LstKolumna.Add(kolumna);
            }

            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);
        }

        /// <summary>
        /// Shows or hides the whole control; the owner calls these instead of setting Visibility
        /// directly.
        /// </summary>
        public void UstawJakoWidoczne()
        {
            this.Visibility = System.Windows.Visibility.Visible;
        }
        public void UstawJakoUkryte()
        {
            this.Visibility = System.Windows.Visibility.Hidden;

        }

        /// <summary>
        /// Returns the distinct values at one display position in first-seen order, compared
        /// ordinally, so "a" and "A" stay separate.
        /// </summary>
        ObservableCollection<string> DajListeWartosciDlaKolumny(int iNrKol)
        {
            ObservableCollection<string> lstWartosci = new ObservableCollection<string>();

            // Rebuilds the unfiltered rows each time, so the values reflect the current layout and
            // blocks.
            lstWynikiBezFiltrowania = DajLstWynikiBezFiltrowania();

            foreach (Wiersz wiersz in lstWynikiBezFiltrowania)
            {
                string wart = wiersz.DajWartoscDlaKolumny(iNrKol);

                if (lstWartosci.Contains(wart,StringComparer.Ordinal) == false)
                {
                    lstWartosci.Add(wart);
                }


            }

            return lstWartosci;


        }

        /// <summary>
        /// Moves one column's priority by zmiana within 1..4 and swaps it with the column that held
        /// the new number. For example, A at 3 and B at 2: minus on A gives A 2 and B 3. Several
        /// columns may share 4, which never takes part in a swap.
        /// </summary>
        private void ZmienKolejnoscSortowania(int intIDKol, int zmiana)
        {

            int iKolejnoscSortowania = 0;

            // When no column has the ID, the first column and priority 0 are kept as the starting
            // point.
            Kolumna zmienianaKolumna = ColumnSet.LstKolumna[0];
            foreach (var item in ColumnSet.LstKolumna)
            {
                if ((int)item.IDKolumny == intIDKol)
                {
                    zmienianaKolumna = item;
                    iKolejnoscSortowania = item.KolejnoscSortowania;
                    break;
                }
            }

            int iKolejnoscSortowaniaPom = iKolejnoscSortowania + zmiana;


            // Clamping can leave the value unchanged, such as minus at 1 or plus at 4, and then
            // nothing is written.
            if (iKolejnoscSortowaniaPom < 1)
            {
                iKolejnoscSortowaniaPom = 1;
            }

            if (iKolejnoscSortowaniaPom > 4)
            {
                iKolejnoscSortowaniaPom = 4;
            }


            // Every change is written both to the Kolumna and to listUK[0] so the two stay in step
            // until the next save.
            if (iKolejnoscSortowaniaPom != iKolejnoscSortowania)
            {
                foreach (var kolumna in ColumnSet.LstKolumna)
                {
                    var nr1 = (int)kolumna.IDKolumny;
                    if (kolumna == zmienianaKolumna)
                    {
                        kolumna.KolejnoscSortowania = iKolejnoscSortowaniaPom;
                        listUK[0].UstawKolejnoscSortowaniaDla(nr1, kolumna.KolejnoscSortowania);

                    }
                    else if (kolumna.KolejnoscSortowania == iKolejnoscSortowaniaPom && kolumna.KolejnoscSortowania < 4)
                    {
                        // The column that held the target number takes the old number, so
                        // priorities 1..3 stay unique among columns.
                        kolumna.KolejnoscSortowania = iKolejnoscSortowania;
                        listUK[0].UstawKolejnoscSortowaniaDla(nr1, kolumna.KolejnoscSortowania);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces ColumnSet with a new object read from the file; earlier references to columns
        /// of the old set no longer belong to it.
        /// </summary>
        private void OdczytajDaneKolekcjiKolumnZPliku(string sciezkaDoPlikuXML)
        {
            ColumnSet = Serializer.DeserializeXMLFileToObject<KolekcjaKolumn>(sciezkaDoPlikuXML);
        }

        /// <summary>
        /// Returns grid column numbers in display order: entry k holds the column at display index
        /// k+1. This assumes columns 1..16 occupy display indices 1..16.
        /// </summary>
        List<int> Daj_lstIntDispIndex()
        {
            List<int> lstKol = new List<int>() { 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16 };

            for (int i = 1; i < 17; i++)
            {
                DataGridColumn dataGridColumn = dataGrid.Columns[i];

                int intIn = dataGridColumn.DisplayIndex;

                // For example, if column 5 sits at display index 1, entry 0 becomes 5.
                lstKol[intIn - 1] = i;

            }

            return lstKol;
        }


        /// <summary>
        /// Walks columns in display order and gives visible ones slots counting up from 1 and
        /// hidden ones slots counting down from 16; the DataGrid shifts other columns as each index
        /// is set.
        /// </summary>
        void ZmienDisplayIndexWidocznychKolumn(List<int> lstIntDispIndex)
        {
            int pozycjaWidocznej = 1;

            int pozycjaUkrytej = 16;

            foreach (var item in lstIntDispIndex)
            {
                DataGridColumn doZmiany = dataGrid.Columns[item];

                

                // A hidden column goes to the highest slot still free from the end, which keeps
                // visible columns at the front.
                if(doZmiany.Visibility == Visibility.Hidden)
                {
                    dataGrid.Columns[item].DisplayIndex = pozycjaUkrytej;
                    pozycjaUkrytej--;
                }
                else
                {
                    if (pozycjaWidocznej < 17)
                        dataGrid.Columns[item].DisplayIndex = pozycjaWidocznej;

                    pozycjaWidocznej++;
                }

            }
        }

        /// <summary>
        /// Builds one row per instance of the selected block from the visible columns in display
        /// order, with the last argument false where the redraw passes true.
        /// </summary>
        ObservableCollection<Wiersz> DajLstWynikiBezFiltrowania()
        {
            List<int> lstNrWK = new List<int>();
            // Same display-order collection of visible column IDs as in bPrzerysuj_Click.
            for (int i = 1; i < 17; i++)
            {
                for (int j = 1; j < 17; j++)
                {
                    if (i == dataGrid.Columns[j].DisplayIndex && dataGrid.Columns[j].Visibility == Visibility.Visible)
                    {
                        lstNrWK.Add(j);
                        break;
                    }
                }
            }

            lstWynikiBezFiltrowania.Clear();

            int NrPowtorzenia = 1;

            foreach (DaneBloku blok in DDZB.LstDaneWszystkichBlokow)
            {
                if (blok.Nazwa == DDZB.WybranyDaneBloku.Nazwa)
                {
                    // NrPowtorzenia counts instances of the selected block, starting at 1.
                    lstWynikiBezFiltrowania.Add(new Wiersz(ColumnSet, blok, lstNrWK, NrPowtorzenia, false));

                    NrPowtorzenia++;
                }
            }

            return lstWynikiBezFiltrowania;



        }

        /// <summary>
        /// Switches the version when the user picks another item; null, empty and unchanged
        /// selections are ignored.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(comboBox1.SelectedItem != null)
            {
                if(!String.IsNullOrEmpty(comboBox1.SelectedItem.ToString()))
                {
                    // Programmatic selection in UstawKolekcjeKolumn sets
                    // WybranaWersjaZestawieniaBloku first, so it fails this test and causes no
                    // reload.
                    if(comboBox1.SelectedItem.ToString() != WybranaWersjaZestawieniaBloku)
                    {
                        // Saved while WybranaWersjaZestawieniaBloku still names the old version,
                        // so the current edits go to the old version's file before the new one is
                        // loaded.
                        ZapiszUstawieniaDoPliku();
                        UstawKolekcjeKolumn(comboBox1.SelectedItem.ToString());
                        UstawWidocznoscPodgladuIPrzyciskowEksportu(false);

                        ZmianaWariantu.Invoke("", "");
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new version: the current one is saved, then the first free version name is set up
        /// from the block's attributes.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {

            ZapiszUstawieniaDoPliku();
            // With no file for the free name, UstawKolekcjeKolumn builds a fresh column set and
            // writes its file, which makes the new version exist.
            UstawKolekcjeKolumn(DAJ_PIERWSZA_WALNA_WERSJE());
            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);
            ZmianaWariantu.Invoke("", "");

        }

        /// <summary>
        /// Deletes the selected version without saving it first, then loads the version
        /// UsunPlikWersji picks.
        /// </summary>
        private void ButtonU_Click(object sender, RoutedEventArgs e)
        {
            // For "01" the file is deleted and rebuilt from the block's attributes by the reload
            // below, which resets that version.
            string wersja = UsunPlikWersji();

            UstawKolekcjeKolumn(wersja);
            UstawWidocznoscPodgladuIPrzyciskowEksportu(false);
            ZmianaWariantu.Invoke("", "");
        }

        /// <summary>
        /// Deletes the selected version's file and returns the version to show next: the first
        /// existing version after it, else "01". With 01, 03 and 05 present, deleting 03 gives 05
        /// and deleting 05 gives 01.
        /// </summary>
        private string UsunPlikWersji()
        {
            string sciezkaDoPlikuWBazowego = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, WybranaWersjaZestawieniaBloku);

            ///wersja 01 jest domyslna i nie moze byc usunieta. mozemy przywrcic jej stan wyjsciowy
            if (WybranaWersjaZestawieniaBloku == "01")
            {
                MessageBox.Show("Przywrócono wstępne ustawienia wersji 01. \nWersja ta jest domyślna i musi pozostać na liście. \nCałkowicie można usuwać wersje: 02, 03 ...", "Zestawienie bloków",
                                        MessageBoxButton.OK, MessageBoxImage.Information);
                // The file is deleted here and UstawKolekcjeKolumn recreates it with default
                // settings.
                UsunPlik(sciezkaDoPlikuWBazowego);
                return "01";

            }

            // If the selected version has no file, nothing is deleted and "01" is returned.
            if (File.Exists(sciezkaDoPlikuWBazowego))
            {
                UsunPlik(sciezkaDoPlikuWBazowego);

                /// mamy usunieta wersje X, szukamy kolejnej istniejacej; jesli jej nie ma, zwracamy 01

                List<string> lstVersion = new List<string>()
                {
                    "02","03","04","05","06","07","08","09"
                };

                bool wykryto_usunieta = false;

                // Versions after the deleted one are checked in ascending order; earlier ones are
                // skipped because the flag is still false.
                foreach (string wersja in lstVersion)
                {
                    if (wykryto_usunieta)
                    {
                        string sciezkaDoPliku = Rejestry.DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(DDZB.WybranyDaneBloku.Nazwa, wersja);

                        if (File.Exists(sciezkaDoPliku))
                        {
                            return wersja;
                        }
                    }

                    else if (WybranaWersjaZestawieniaBloku == wersja)
                    {
                        wykryto_usunieta = true;
                    }

                }

                
            }

            return "01";
        }

        /// <summary>
        /// Delete errors are only written to the console, so callers go on as if the file were
        /// gone.
        /// </summary>
        private static void UsunPlik(string sciezkaDoPlikuXML)
        {
            try { File.Delete(sciezkaDoPlikuXML); }
            catch (Exception ex)
            {
                Console.WriteLine("The deletion failed: {0}", ex.Message);
                
            }
        }
    }
}
