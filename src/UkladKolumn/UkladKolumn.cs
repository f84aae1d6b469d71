/*
 * Holds the display and sorting settings for up to sixteen table columns, stored as sixteen
 * numbered copies of each setting: header text, a sum flag, a visibility flag, filter, sort and
 * ascending flags, and a sort-order text. One constructor fills the slots from a KolekcjaKolumn by
 * passing each Kolumna to UstawDaneDlaKolumny, which picks the slot from the Kolumna's IDKolumny;
 * the other constructors leave defaults or preset headers and sort-order texts. Callers then reach
 * a slot by a 1-based column number through the internal Ustaw… setters and Daj… getters; setters
 * ignore any number outside 1–16, and getters return a default for it. The sort order is kept as
 * text: DajStringKolejnosciSortowania turns integers above 3 into "-", and
 * ZmienKolejnoscSortowaniaStringToInt turns "-" back into 4. Only the filter, sort, ascending and
 * sort-order properties raise PropertyChanged; headers, sum flags and visibility change without
 * notification.
 */
using System;
using System.Collections.Generic;
using CAD_ZestawienieBlokow.Kolumny;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace CAD_ZestawienieBlokow.UkladKolumn
{
    /// <summary>
    /// Flat model of sixteen fixed column slots, where slot n lives in the properties ending in n.
    /// Adding a seventeenth column would need new properties plus a new case in every switch below.
    /// Implements INotifyPropertyChanged so listeners can follow the filter and sort settings.
    /// </summary>
    public class UkladKolumn : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        /// <summary>
        /// Raised only by the setters of the CzyFiltr, CzySortowana, CzySortowanieRosnace and SK
        /// properties. It is null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name. The setters below pass their names
        /// as literals, so [CallerMemberName] only supplies the name when the method is called with
        /// no argument from inside a property. If a property is renamed, its literal must be
        /// updated by hand, or listeners will keep waiting on the old name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            // With no subscriber the event field is null; the check keeps the invocation from
            // throwing a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region Nazwy kolumn
        /// <summary>
        /// Header text for slots 1 to 16. These are plain auto-properties that raise no
        /// PropertyChanged, so a change made after a listener has read one is not reported.
        /// UstawDaneDlaKolumny copies Kolumna.Naglowek1 here, and UstawNaglowek writes them by
        /// number.
        /// </summary>
        public string NK1 { get; set; }
        public string NK2 { get; set; }
        public string NK3 { get; set; }
        public string NK4 { get; set; }
        public string NK5 { get; set; }
        public string NK6 { get; set; }
        public string NK7 { get; set; }
        public string NK8 { get; set; }
        public string NK9 { get; set; }
        public string NK10 { get; set; }
        public string NK11 { get; set; }
        public string NK12 { get; set; }
        public string NK13 { get; set; }
        public string NK14 { get; set; }
        public string NK15 { get; set; }
        public string NK16 { get; set; }
        #endregion
        #region Czy sumować
        /// <summary>
        /// Sum flags for slots 1 to 16. They are read through DajCzySumowanie and written by
        /// UstawCzySumowanie or from Kolumna.CzySumowanie. Like the headers, they raise no change
        /// notification.
        /// </summary>
        public bool CzySK1 { get; set; }
        public bool CzySK2 { get; set; }
        public bool CzySK3 { get; set; }
        public bool CzySK4 { get; set; }
        public bool CzySK5 { get; set; }
        public bool CzySK6 { get; set; }
        public bool CzySK7 { get; set; }
        public bool CzySK8 { get; set; }
        public bool CzySK9 { get; set; }
        public bool CzySK10 { get; set; }
        public bool CzySK11 { get; set; }
        public bool CzySK12 { get; set; }
        public bool CzySK13 { get; set; }
        public bool CzySK14 { get; set; }
        public bool CzySK15 { get; set; }
        public bool CzySK16 { get; set; }
        #endregion
        #region Czy kolumna jest juz widoczna
        /// <summary>
        /// Visibility flags for slots 1 to 16. A flag is set true when its slot is filled from a
        /// Kolumna, or through UstawWidocznosc or the public setter. DajWidocznoscKolumny turns
        /// them into a Visibility value. No change notification is raised.
        /// </summary>
        public bool CzyKolWidoczna1 { get; set; }
        public bool CzyKolWidoczna2 { get; set; }
        public bool CzyKolWidoczna3 { get; set; }
        public bool CzyKolWidoczna4 { get; set; }
        public bool CzyKolWidoczna5 { get; set; }
        public bool CzyKolWidoczna6 { get; set; }
        public bool CzyKolWidoczna7 { get; set; }
        public bool CzyKolWidoczna8 { get; set; }
        public bool CzyKolWidoczna9 { get; set; }
        public bool CzyKolWidoczna10 { get; set; }
        public bool CzyKolWidoczna11 { get; set; }
        public bool CzyKolWidoczna12 { get; set; }
        public bool CzyKolWidoczna13 { get; set; }
        public bool CzyKolWidoczna14 { get; set; }
        public bool CzyKolWidoczna15 { get; set; }
        public bool CzyKolWidoczna16 { get; set; }

        /// <summary>
        /// Maps a 1-based column number to Visibility: Visible when the slot's flag is true, Hidden
        /// otherwise. A number outside 1–16 leaves czywid false and so yields Hidden; for example,
        /// both DajWidocznoscKolumny(0) and DajWidocznoscKolumny(17) return Hidden. In WPF, Hidden,
        /// unlike Collapsed, still reserves layout space for the element.
        /// </summary>
        internal Visibility DajWidocznoscKolumny(int i)
        {
            bool czywid = false;
            switch (i)
            {
                case 1: { czywid = CzyKolWidoczna1; } break;
                case 2: { czywid = CzyKolWidoczna2; } break;
                case 3: { czywid = CzyKolWidoczna3; } break;
                case 4: { czywid = CzyKolWidoczna4; } break;
                case 5: { czywid = CzyKolWidoczna5; } break;
                case 6: { czywid = CzyKolWidoczna6; } break;
                case 7: { czywid = CzyKolWidoczna7; } break;
                case 8: { czywid = CzyKolWidoczna8; } break;
                case 9: { czywid = CzyKolWidoczna9; } break;
                case 10: { czywid = CzyKolWidoczna10; } break;
                case 11: { czywid = CzyKolWidoczna11; } break;
                case 12: { czywid = CzyKolWidoczna12; } break;
                case 13: { czywid = CzyKolWidoczna13; } break;
                case 14: { czywid = CzyKolWidoczna14; } break;
                case 15: { czywid = CzyKolWidoczna15; } break;
                case 16: { czywid = CzyKolWidoczna16; } break;
                default:break;
            }
            // Only two outcomes are produced, so this method never returns Collapsed.
            if (!czywid)
                return Visibility.Hidden;
            return Visibility.Visible;
        }
        #endregion
        #region Czy filtr
        /// <summary>
        /// Backing fields for the filter flags. They start false and are written only through the
        /// CzyFiltr properties, so every change raises PropertyChanged.
        /// </summary>
        private bool _czyFiltr1;
        private bool _czyFiltr2;
        private bool _czyFiltr3;
        private bool _czyFiltr4;
        private bool _czyFiltr5;
        private bool _czyFiltr6;
        private bool _czyFiltr7;
        private bool _czyFiltr8;
        private bool _czyFiltr9;
        private bool _czyFiltr10;
        private bool _czyFiltr11;
        private bool _czyFiltr12;
        private bool _czyFiltr13;
        private bool _czyFiltr14;
        private bool _czyFiltr15;
        private bool _czyFiltr16;
        /// <summary>
        /// Each setter stores the value and then notifies under its own property name, even when
        /// the new value equals the old one, so listeners hear about every assignment.
        /// </summary>
        public bool CzyFiltr1 { get { return _czyFiltr1; } set { _czyFiltr1 = value; OnPropertyChanged("CzyFiltr1"); } }
        public bool CzyFiltr2 { get { return _czyFiltr2; } set { _czyFiltr2 = value; OnPropertyChanged("CzyFiltr2"); } }
        public bool CzyFiltr3 { get { return _czyFiltr3; } set { _czyFiltr3 = value; OnPropertyChanged("CzyFiltr3"); } }
        public bool CzyFiltr4 { get { return _czyFiltr4; } set { _czyFiltr4 = value; OnPropertyChanged("CzyFiltr4"); } }
        public bool CzyFiltr5 { get { return _czyFiltr5; } set { _czyFiltr5 = value; OnPropertyChanged("CzyFiltr5"); } }
        public bool CzyFiltr6 { get { return _czyFiltr6; } set { _czyFiltr6 = value; OnPropertyChanged("CzyFiltr6"); } }
        public bool CzyFiltr7 { get { return _czyFiltr7; } set { _czyFiltr7 = value; OnPropertyChanged("CzyFiltr7"); } }
        public bool CzyFiltr8 { get { return _czyFiltr8; } set { _czyFiltr8 = value; OnPropertyChanged("CzyFiltr8"); } }
        public bool CzyFiltr9 { get { return _czyFiltr9; } set { _czyFiltr9 = value; OnPropertyChanged("CzyFiltr9"); } }
        public bool CzyFiltr10 { get { return _czyFiltr10; } set { _czyFiltr10 = value; OnPropertyChanged("CzyFiltr10"); } }
        public bool CzyFiltr11 { get { return _czyFiltr11; } set { _czyFiltr11 = value; OnPropertyChanged("CzyFiltr11"); } }
        public bool CzyFiltr12 { get { return _czyFiltr12; } set { _czyFiltr12 = value; OnPropertyChanged("CzyFiltr12"); } }
        public bool CzyFiltr13 { get { return _czyFiltr13; } set { _czyFiltr13 = value; OnPropertyChanged("CzyFiltr13"); } }
        public bool CzyFiltr14 { get { return _czyFiltr14; } set { _czyFiltr14 = value; OnPropertyChanged("CzyFiltr14"); } }
        public bool CzyFiltr15 { get { return _czyFiltr15; } set { _czyFiltr15 = value; OnPropertyChanged("CzyFiltr15"); } }
        public bool CzyFiltr16 { get { return _czyFiltr16; } set { _czyFiltr16 = value; OnPropertyChanged("CzyFiltr16"); } }
        #endregion
        #region Czy sortowanie
        /// <summary>
        /// Backing fields for the per-slot sort flags. UstawCzySortowana clears a slot's flag
        /// together with its sort-order text.
        /// </summary>
        private bool _czySortowana1;
        private bool _czySortowana2;
        private bool _czySortowana3;
        private bool _czySortowana4;
        private bool _czySortowana5;
        private bool _czySortowana6;
        private bool _czySortowana7;
        private bool _czySortowana8;
        private bool _czySortowana9;
        private bool _czySortowana10;
        private bool _czySortowana11;
        private bool _czySortowana12;
        private bool _czySortowana13;
        private bool _czySortowana14;
        private bool _czySortowana15;
        private bool _czySortowana16;
        /// <summary>
        /// Setting one of these properties directly does not touch the matching SK text; only
        /// UstawCzySortowana resets SK to "4" when sorting is turned off. Writing these properties
        /// directly therefore keeps whatever order text the slot already had.
        /// </summary>
        public bool CzySortowana1 { get { return _czySortowana1; } set { _czySortowana1 = value; OnPropertyChanged("CzySortowana1"); } }
        public bool CzySortowana2 { get { return _czySortowana2; } set { _czySortowana2 = value; OnPropertyChanged("CzySortowana2"); } }
        public bool CzySortowana3 { get { return _czySortowana3; } set { _czySortowana3 = value; OnPropertyChanged("CzySortowana3"); } }
        public bool CzySortowana4 { get { return _czySortowana4; } set { _czySortowana4 = value; OnPropertyChanged("CzySortowana4"); } }
        public bool CzySortowana5 { get { return _czySortowana5; } set { _czySortowana5 = value; OnPropertyChanged("CzySortowana5"); } }
        public bool CzySortowana6 { get { return _czySortowana6; } set { _czySortowana6 = value; OnPropertyChanged("CzySortowana6"); } }
        public bool CzySortowana7 { get { return _czySortowana7; } set { _czySortowana7 = value; OnPropertyChanged("CzySortowana7"); } }
        public bool CzySortowana8 { get { return _czySortowana8; } set { _czySortowana8 = value; OnPropertyChanged("CzySortowana8"); } }
        public bool CzySortowana9 { get { return _czySortowana9; } set { _czySortowana9 = value; OnPropertyChanged("CzySortowana9"); } }
        public bool CzySortowana10 { get { return _czySortowana10; } set { _czySortowana10 = value; OnPropertyChanged("CzySortowana10"); } }
        public bool CzySortowana11 { get { return _czySortowana11; } set { _czySortowana11 = value; OnPropertyChanged("CzySortowana11"); } }
        public bool CzySortowana12 { get { return _czySortowana12; } set { _czySortowana12 = value; OnPropertyChanged("CzySortowana12"); } }
        public bool CzySortowana13 { get { return _czySortowana13; } set { _czySortowana13 = value; OnPropertyChanged("CzySortowana13"); } }
        public bool CzySortowana14 { get { return _czySortowana14; } set { _czySortowana14 = value; OnPropertyChanged("CzySortowana14"); } }
        public bool CzySortowana15 { get { return _czySortowana15; } set { _czySortowana15 = value; OnPropertyChanged("CzySortowana15"); } }
        public bool CzySortowana16 { get { return _czySortowana16; } set { _czySortowana16 = value; OnPropertyChanged("CzySortowana16"); } }
        #endregion
        #region Czy czy sortowanie jest rosnace
        /// <summary>
        /// Backing fields for the sort direction, where true means ascending. They default to
        /// false, which DajKierunekSortowania reports as Malejacy.
        /// </summary>
        private bool _czySortowanieRosnace1;
        private bool _czySortowanieRosnace2;
        private bool _czySortowanieRosnace3;
        private bool _czySortowanieRosnace4;
        private bool _czySortowanieRosnace5;
        private bool _czySortowanieRosnace6;
        private bool _czySortowanieRosnace7;
        private bool _czySortowanieRosnace8;
        private bool _czySortowanieRosnace9;
        private bool _czySortowanieRosnace10;
        private bool _czySortowanieRosnace11;
        private bool _czySortowanieRosnace12;
        private bool _czySortowanieRosnace13;
        private bool _czySortowanieRosnace14;
        private bool _czySortowanieRosnace15;
        private bool _czySortowanieRosnace16;

        /// <summary>
        /// Notify on every assignment, like the other groups. UstawDaneDlaKolumny sets these true
        /// only for eKierunekSortowania.Rosnacy, so any other direction value is stored as false
        /// and reads back as Malejacy.
        /// </summary>
        public bool CzySortowanieRosnace1 { get { return _czySortowanieRosnace1; } set { _czySortowanieRosnace1 = value; OnPropertyChanged("CzySortowanieRosnace1"); } }
        public bool CzySortowanieRosnace2 { get { return _czySortowanieRosnace2; } set { _czySortowanieRosnace2 = value; OnPropertyChanged("CzySortowanieRosnace2"); } }
        public bool CzySortowanieRosnace3 { get { return _czySortowanieRosnace3; } set { _czySortowanieRosnace3 = value; OnPropertyChanged("CzySortowanieRosnace3"); } }
        public bool CzySortowanieRosnace4 { get { return _czySortowanieRosnace4; } set { _czySortowanieRosnace4 = value; OnPropertyChanged("CzySortowanieRosnace4"); } }
        public bool CzySortowanieRosnace5 { get { return _czySortowanieRosnace5; } set { _czySortowanieRosnace5 = value; OnPropertyChanged("CzySortowanieRosnace5"); } }
        public bool CzySortowanieRosnace6 { get { return _czySortowanieRosnace6; } set { _czySortowanieRosnace6 = value; OnPropertyChanged("CzySortowanieRosnace6"); } }
        public bool CzySortowanieRosnace7 { get { return _czySortowanieRosnace7; } set { _czySortowanieRosnace7 = value; OnPropertyChanged("CzySortowanieRosnace7"); } }
        public bool CzySortowanieRosnace8 { get { return _czySortowanieRosnace8; } set { _czySortowanieRosnace8 = value; OnPropertyChanged("CzySortowanieRosnace8"); } }
        public bool CzySortowanieRosnace9 { get { return _czySortowanieRosnace9; } set { _czySortowanieRosnace9 = value; OnPropertyChanged("CzySortowanieRosnace9"); } }
        public bool CzySortowanieRosnace10 { get { return _czySortowanieRosnace10; } set { _czySortowanieRosnace10 = value; OnPropertyChanged("CzySortowanieRosnace10"); } }
        public bool CzySortowanieRosnace11 { get { return _czySortowanieRosnace11; } set { _czySortowanieRosnace11 = value; OnPropertyChanged("CzySortowanieRosnace11"); } }
        public bool CzySortowanieRosnace12 { get { return _czySortowanieRosnace12; } set { _czySortowanieRosnace12 = value; OnPropertyChanged("CzySortowanieRosnace12"); } }
        public bool CzySortowanieRosnace13 { get { return _czySortowanieRosnace13; } set { _czySortowanieRosnace13 = value; OnPropertyChanged("CzySortowanieRosnace13"); } }
        public bool CzySortowanieRosnace14 { get { return _czySortowanieRosnace14; } set { _czySortowanieRosnace14 = value; OnPropertyChanged("CzySortowanieRosnace14"); } }
        public bool CzySortowanieRosnace15 { get { return _czySortowanieRosnace15; } set { _czySortowanieRosnace15 = value; OnPropertyChanged("CzySortowanieRosnace15"); } }
        public bool CzySortowanieRosnace16 { get { return _czySortowanieRosnace16; } set { _czySortowanieRosnace16 = value; OnPropertyChanged("CzySortowanieRosnace16"); } }
        #endregion
        #region SK1 Kolejnosc sortowania
        /// <summary>
        /// Sort-order text for slot 1; SK2–SK16 below follow the same pattern. The class's own
        /// methods write "1" to "3", "4", "-", or a number at or below 3 from
        /// DajStringKolejnosciSortowania. DajKolejnoscSortowaniaDla parses the text back, so any
        /// text other than "-" must be a valid integer. Each setter raises PropertyChanged.
        /// </summary>
        public string SK1 { get { return _sK1; } set { _sK1 = value; OnPropertyChanged("SK1"); } }
        private string _sK1;

        public string SK2 { get { return _sK2; } set { _sK2 = value; OnPropertyChanged("SK2"); } }
        private string _sK2;

        public string SK3 { get { return _sK3; } set { _sK3 = value; OnPropertyChanged("SK3"); } }
        private string _sK3;

        public string SK4 { get { return _sK4; } set { _sK4 = value; OnPropertyChanged("SK4"); } }
        private string _sK4;

        public string SK5 { get { return _sK5; } set { _sK5 = value; OnPropertyChanged("SK5"); } }
        private string _sK5;

        public string SK6 { get { return _sK6; } set { _sK6 = value; OnPropertyChanged("SK6"); } }
        private string _sK6;

        public string SK7 { get { return _sK7; } set { _sK7 = value; OnPropertyChanged("SK7"); } }
        private string _sK7;

        public string SK8 { get { return _sK8; } set { _sK8 = value; OnPropertyChanged("SK8"); } }
        private string _sK8;

        public string SK9 { get { return _sK9; } set { _sK9 = value; OnPropertyChanged("SK9"); } }
        private string _sK9;

        public string SK10 { get { return _sK10; } set { _sK10 = value; OnPropertyChanged("SK10"); } }
        private string _sK10;

        public string SK11 { get { return _sK11; } set { _sK11 = value; OnPropertyChanged("SK11"); } }
        private string _sK11;

        public string SK12 { get { return _sK12; } set { _sK12 = value; OnPropertyChanged("SK12"); } }
        private string _sK12;

        public string SK13 { get { return _sK13; } set { _sK13 = value; OnPropertyChanged("SK13"); } }
        private string _sK13;

        public string SK14 { get { return _sK14; } set { _sK14 = value; OnPropertyChanged("SK14"); } }
        private string _sK14;

        public string SK15 { get { return _sK15; } set { _sK15 = value; OnPropertyChanged("SK15"); } }
        private string _sK15;

        public string SK16 { get { return _sK16; } set { _sK16 = value; OnPropertyChanged("SK16"); } }
        private string _sK16;

        #endregion

        /// <summary>
        /// Applies one Kolumna to its slot through the same routine the collection constructor
        /// uses. Other slots are left as they are. A Kolumna with the same IDKolumny as an earlier
        /// one overwrites that slot entirely.
        /// </summary>
        internal void DodajKolumne(Kolumna kk)
        {
            UstawDaneDlaKolumny(kk);
        }
        #region Konstruktory
        /// <summary>
        /// Builds the layout from a column collection in two steps. First all sixteen visibility
        /// flags are set to false, then each Kolumna in kk.LstKolumna is applied in list order, so
        /// only slots named by some item end up visible. Slots with no matching item keep null
        /// headers, false flags and a null sort-order text. If two items share an IDKolumny, the
        /// later one wins.
        /// </summary>
        public UkladKolumn(KolekcjaKolumn kk)
        {
            // Visibility is cleared before the loop so that the loop alone decides which slots are
            // shown.
            CzyKolWidoczna1 = false; CzyKolWidoczna2 = false; CzyKolWidoczna3 = false; CzyKolWidoczna4 = false; CzyKolWidoczna5 = false; CzyKolWidoczna6 = false;
            CzyKolWidoczna7 = false; CzyKolWidoczna8 = false; CzyKolWidoczna9 = false; CzyKolWidoczna10 = false; CzyKolWidoczna11 = false; CzyKolWidoczna12 = false;
            CzyKolWidoczna13 = false; CzyKolWidoczna14 = false; CzyKolWidoczna15 = false; CzyKolWidoczna16 = false;
            // kk and kk.LstKolumna are dereferenced without a check, so both must be non-null.
            foreach (var item in kk.LstKolumna)
            {
                UstawDaneDlaKolumny(item);
            }
        }
        /// <summary>
        /// Copies one Kolumna into the slot chosen by its IDKolumny (K1 to slot 1 … K16 to slot 16)
        /// and marks that slot visible. The seven assignments are the same in every case; only the
        /// slot number differs.
        /// </summary>
        private void UstawDaneDlaKolumny(Kolumna item)
        {
            // The switch is on the Kolumna's own identifier, not on its position in LstKolumna.
            // List order therefore decides only which of two duplicates overwrites the other,
            // never which slot is used.
            switch (item.IDKolumny)
            {
                case  eIDKolumny.K1:
                    NK1 = item.Naglowek1;
                    CzySK1 = item.CzySumowanie;
                    CzyFiltr1 = item.BCzyFiltr;
                    CzySortowana1 = item.CzySortowac;
                    // Direction is stored as a bool: Rosnacy gives true, and every other
                    // eKierunekSortowania value gives false.
                    CzySortowanieRosnace1 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    // The integer sort position is stored as text. For example,
                    // KolejnoscSortowania 2 becomes "2" and 5 becomes "-" (see
                    // DajStringKolejnosciSortowania).
                    SK1 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    // Marking the slot visible is the step that lets DajWidocznoscKolumny show it;
                    // every case below ends with the same assignment for its own slot.
                    CzyKolWidoczna1 = true;
                    break;
                case eIDKolumny.K2:
                    NK2 = item.Naglowek1;
                    CzySK2 = item.CzySumowanie;
                    CzyFiltr2 = item.BCzyFiltr;
                    CzySortowana2 = item.CzySortowac;
                    CzySortowanieRosnace2 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK2 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna2 = true;
                    break;
                case eIDKolumny.K3:
                    NK3 = item.Naglowek1;
                    CzySK3 = item.CzySumowanie;
                    CzyFiltr3 = item.BCzyFiltr;
                    CzySortowana3 = item.CzySortowac;
                    CzySortowanieRosnace3 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK3 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna3 = true;
                    break;
                case eIDKolumny.K4:
                    NK4 = item.Naglowek1;
                    CzySK4 = item.CzySumowanie;
                    CzyFiltr4 = item.BCzyFiltr;
                    CzySortowana4 = item.CzySortowac;
                    CzySortowanieRosnace4 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK4 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna4 = true;
                    break;
                case eIDKolumny.K5:
                    NK5 = item.Naglowek1;
                    CzySK5 = item.CzySumowanie;
                    CzyFiltr5 = item.BCzyFiltr;
                    CzySortowana5 = item.CzySortowac;
                    CzySortowanieRosnace5 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK5 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna5 = true;
                    break;
                case eIDKolumny.K6:
                    NK6 = item.Naglowek1;
                    CzySK6 = item.CzySumowanie;
                    CzyFiltr6 = item.BCzyFiltr;
                    CzySortowana6 = item.CzySortowac;
                    CzySortowanieRosnace6 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK6 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna6 = true;
                    break;
                case eIDKolumny.K7:
                    NK7 = item.Naglowek1;
                    CzySK7 = item.CzySumowanie;
                    CzyFiltr7 = item.BCzyFiltr;
                    CzySortowana7 = item.CzySortowac;
                    CzySortowanieRosnace7 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK7 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna7 = true;
                    break;
                case eIDKolumny.K8:
                    NK8 = item.Naglowek1;
                    CzySK8 = item.CzySumowanie;
                    CzyFiltr8 = item.BCzyFiltr;
                    CzySortowana8 = item.CzySortowac;
                    CzySortowanieRosnace8 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK8 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna8 = true;
                    break;
                case eIDKolumny.K9:
                    NK9 = item.Naglowek1;
                    CzySK9 = item.CzySumowanie;
                    CzyFiltr9 = item.BCzyFiltr;
                    CzySortowana9 = item.CzySortowac;
                    CzySortowanieRosnace9 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK9 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna9 = true;
                    break;
                case eIDKolumny.K10:
                    NK10 = item.Naglowek1;
                    CzySK10 = item.CzySumowanie;
                    CzyFiltr10 = item.BCzyFiltr;
                    CzySortowana10 = item.CzySortowac;
                    CzySortowanieRosnace10 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK10 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna10 = true;
                    break;
                case eIDKolumny.K11:
                    NK11 = item.Naglowek1;
                    CzySK11 = item.CzySumowanie;
                    CzyFiltr11 = item.BCzyFiltr;
                    CzySortowana11 = item.CzySortowac;
                    CzySortowanieRosnace11 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK11 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna11 = true;
                    break;
                case eIDKolumny.K12:
                    NK12 = item.Naglowek1;
                    CzySK12 = item.CzySumowanie;
                    CzyFiltr12 = item.BCzyFiltr;
                    CzySortowana12 = item.CzySortowac;
                    CzySortowanieRosnace12 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK12 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna12 = true;
                    break;
                case eIDKolumny.K13:
                    NK13 = item.Naglowek1;
                    CzySK13 = item.CzySumowanie;
                    CzyFiltr13 = item.BCzyFiltr;
                    CzySortowana13 = item.CzySortowac;
                    CzySortowanieRosnace13 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK13 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna13 = true;
                    break;
                case eIDKolumny.K14:
                    NK14 = item.Naglowek1;
                    CzySK14 = item.CzySumowanie;
                    CzyFiltr14 = item.BCzyFiltr;
                    CzySortowana14 = item.CzySortowac;
                    CzySortowanieRosnace14 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK14 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna14 = true;
                    break;
                case eIDKolumny.K15:
                    NK15 = item.Naglowek1;
                    CzySK15 = item.CzySumowanie;
                    CzyFiltr15 = item.BCzyFiltr;
                    CzySortowana15 = item.CzySortowac;
                    CzySortowanieRosnace15 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK15 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna15 = true;
                    break;
                case eIDKolumny.K16:
                    NK16 = item.Naglowek1;
                    CzySK16 = item.CzySumowanie;
                    CzyFiltr16 = item.BCzyFiltr;
                    CzySortowana16 = item.CzySortowac;
                    CzySortowanieRosnace16 = item.KierunekSortowania == eKierunekSortowania.Rosnacy;
                    SK16 = DajStringKolejnosciSortowania(item.KolejnoscSortowania);
                    CzyKolWidoczna16 = true;
                    break;
                // An IDKolumny outside K1–K16 falls through to this branch, and every slot is left
                // unchanged, including visibility.
                default:
                    break;
            }
        }
        /// <summary>
        /// Leaves every setting at its default: null headers and sort-order texts, and all flags
        /// false. While a slot's SK is null, DajKolejnoscSortowaniaDla for that slot throws,
        /// because Int32.Parse rejects null.
        /// </summary>
        public UkladKolumn() { }
        /// <summary>
        /// Builds a layout with the sixteen given headers and fixed defaults: sort order "1", "2"
        /// and "3" for slots 1–3 and "4" for the rest, with sum, filter and sort flags false.
        /// Visibility and ascending flags are not assigned here and keep their default false. Every
        /// slot therefore reports Hidden and Malejacy until changed.
        /// </summary>
        public UkladKolumn(string k1,string k2, string k3, string k4, string k5, string k6, string k7, string k8, string k9, string k10, string k11, string k12, string k13, string k14, string k15, string k16,
            List<Visibility> lstVisibilityOfCol)
        {
            // Headers are copied as given; a null argument leaves that slot's header null.
            NK1 = k1; NK2 = k2; NK3 = k3; NK4 = k4; NK5 = k5; NK6 = k6; NK7 = k7; NK8 = k8; NK9 = k9; NK10 = k10; NK11 = k11; NK12 = k12; NK13 = k13;
            NK14 = k14; NK15 = k15; NK16 = k16;
            // Sort-order texts are set even though the sort flags below are false. "4" matches the
            // value UstawCzySortowana writes when sorting is switched off, and
            // DajKolejnoscSortowaniaDla parses it to 4.
            SK1 = "1"; SK2 = "2"; SK3 = "3"; SK4 = "4"; SK5 = "4"; SK6 = "4"; SK7 = "4"; SK8 = "4"; SK9 = "4"; SK10 = "4"; SK11 = "4"; SK12 = "4"; SK13 = "4"; SK14 = "4"; SK15 = "4"; SK16 = "4";
            CzySK1 = false; CzySK2 = false; CzySK3 = false; CzySK4 = false; CzySK5 = false; CzySK6 = false; CzySK7 = false; CzySK8 = false; CzySK9 = false; CzySK10 = false;
            CzySK11 = false; CzySK12 = false; CzySK13 = false; CzySK14 = false; CzySK15 = false; CzySK16 = false;
            // These setters raise PropertyChanged, but nothing outside can have subscribed while
            // the constructor runs, so no listener is reached.
            CzyFiltr1 = false; CzyFiltr2 = false; CzyFiltr3 = false; CzyFiltr4 = false; CzyFiltr5 = false; CzyFiltr6 = false; CzyFiltr7 = false; CzyFiltr8 = false; CzyFiltr9 = false; CzyFiltr10 = false;
            CzyFiltr11 = false; CzyFiltr12 = false; CzyFiltr13 = false; CzyFiltr14 = false; CzyFiltr15 = false; CzyFiltr16 = false;
            CzySortowana1 = false; CzySortowana2 = false; CzySortowana3 = false; CzySortowana4 = false; CzySortowana5 = false; CzySortowana6 = false; CzySortowana7 = false; CzySortowana8 = false;
            CzySortowana9 = false; CzySortowana10 = false; CzySortowana11 = false; CzySortowana12 = false; CzySortowana13 = false; CzySortowana14 = false; CzySortowana15 = false; CzySortowana16 = false;
            
        }
        #endregion

        /// <summary>
        /// Sets slot iKol's sort-order text from an integer: 1 to 3 give "1" to "3", and anything
        /// above 3 gives "-". A column number outside 1–16 is ignored.
        /// </summary>
        internal void UstawKolejnoscSortowaniaDla(int iKol, int kolejnoscSortowania)
        {
            switch (iKol)
            {
                case 1: { SK1 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 2: { SK2 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 3: { SK3 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 4: { SK4 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 5: { SK5 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 6: { SK6 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 7: { SK7 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 8: { SK8 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 9: { SK9 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 10: { SK10 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 11: { SK11 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 12: { SK12 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 13: { SK13 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 14: { SK14 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 15: { SK15 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                case 16: { SK16 = DajStringKolejnosciSortowania(kolejnoscSortowania); } break;
                default:break;
            }
        }

        /// <summary>
        /// Converts a sort position to the text stored in SK. Positions above 3 collapse to "-";
        /// all others are printed as they are. For example, 3 gives "3", 4 gives "-" and 0 gives
        /// "0".
        /// </summary>
        private string DajStringKolejnosciSortowania(int ks)
        {
            // Only positions up to 3 are kept as numbers. ZmienKolejnoscSortowaniaStringToInt maps
            // "-" back to 4, so 4, 5 or 10 all come back as 4.
            if (ks > 3)
                return "-";
            // No lower bound is applied, so a negative value is stored as its digits with a sign.
            // For example, -1 becomes "-1", which parses back as -1 rather than matching "-".
            return ks.ToString();
        }
        /// <summary>
        /// Stores a Visibility as the slot's bool flag. Only Visibility.Visible sets true; Hidden
        /// and Collapsed both set false. As a result, a slot set to Collapsed later reads back from
        /// DajWidocznoscKolumny as Hidden.
        /// </summary>
        internal void UstawWidocznosc(int iKol, Visibility wnw)
        {
            bool czywidoc = wnw == Visibility.Visible;
            switch (iKol)
            {
                case 1: { CzyKolWidoczna1 = czywidoc; } break;
                case 2: { CzyKolWidoczna2 = czywidoc; } break;
                case 3: { CzyKolWidoczna3 = czywidoc; } break;
                case 4: { CzyKolWidoczna4 = czywidoc; } break;
                case 5: { CzyKolWidoczna5 = czywidoc; } break;
                case 6: { CzyKolWidoczna6 = czywidoc; } break;
                case 7: { CzyKolWidoczna7 = czywidoc; } break;
                case 8: { CzyKolWidoczna8 = czywidoc; } break;
                case 9: { CzyKolWidoczna9 = czywidoc; } break;
                case 10: { CzyKolWidoczna10 = czywidoc; } break;
                case 11: { CzyKolWidoczna11 = czywidoc; } break;
                case 12: { CzyKolWidoczna12 = czywidoc; } break;
                case 13: { CzyKolWidoczna13 = czywidoc; } break;
                case 14: { CzyKolWidoczna14 = czywidoc; } break;
                case 15: { CzyKolWidoczna15 = czywidoc; } break;
                case 16: { CzyKolWidoczna16 = czywidoc; } break;
                default:break;
            }
        }

        /// <summary>
        /// Replaces the header of slot iKol; numbers outside 1–16 are ignored. No PropertyChanged
        /// is raised, because the NK properties do not notify.
        /// </summary>
        internal void UstawNaglowek(int iKol, string nagl)
        {
            switch (iKol)
            {
                case 1: { NK1 = nagl; } break;
                case 2: { NK2 = nagl; } break;
                case 3: { NK3 = nagl; } break;
                case 4: { NK4 = nagl; } break;
                case 5: { NK5 = nagl; } break;
                case 6: { NK6 = nagl; } break;
                case 7: { NK7 = nagl; } break;
                case 8: { NK8 = nagl; } break;
                case 9: { NK9 = nagl; } break;
                case 10: { NK10 = nagl; } break;
                case 11: { NK11 = nagl; } break;
                case 12: { NK12 = nagl; } break;
                case 13: { NK13 = nagl; } break;
                case 14: { NK14 = nagl; } break;
                case 15: { NK15 = nagl; } break;
                case 16: { NK16 = nagl; } break;
                default:break;
            }
        }

        /// <summary>
        /// Sets slot iKol's filter flag through its property, which raises PropertyChanged. Numbers
        /// outside 1–16 are ignored.
        /// </summary>
        internal void UstawCzyFiltr(int iKol, bool czyFil)
        {
            switch (iKol)
            {
                case 1: { CzyFiltr1 = czyFil; } break;
                case 2: { CzyFiltr2 = czyFil; } break;
                case 3: { CzyFiltr3 = czyFil; } break;
                case 4: { CzyFiltr4 = czyFil; } break;
                case 5: { CzyFiltr5 = czyFil; } break;
                case 6: { CzyFiltr6 = czyFil; } break;
                case 7: { CzyFiltr7 = czyFil; } break;
                case 8: { CzyFiltr8 = czyFil; } break;
                case 9: { CzyFiltr9 = czyFil; } break;
                case 10: { CzyFiltr10 = czyFil; } break;
                case 11: { CzyFiltr11 = czyFil; } break;
                case 12: { CzyFiltr12 = czyFil; } break;
                case 13: { CzyFiltr13 = czyFil; } break;
                case 14: { CzyFiltr14 = czyFil; } break;
                case 15: { CzyFiltr15 = czyFil; } break;
                case 16: { CzyFiltr16 = czyFil; } break;
                default:break;
            }
        }

        /// <summary>
        /// Sets slot iKol's sum flag without notification; numbers outside 1–16 are ignored.
        /// DajCzySumowanie reads the same flag back.
        /// </summary>
        internal void UstawCzySumowanie(int iKol, bool czy)
        {
            switch (iKol)
            {
                case 1: { CzySK1 = czy; } break;
                case 2: { CzySK2 = czy; } break;
                case 3: { CzySK3 = czy; } break;
                case 4: { CzySK4 = czy; } break;
                case 5: { CzySK5 = czy; } break;
                case 6: { CzySK6 = czy; } break;
                case 7: { CzySK7 = czy; } break;
                case 8: { CzySK8 = czy; } break;
                case 9: { CzySK9 = czy; } break;
                case 10: { CzySK10 = czy; } break;
                case 11: { CzySK11 = czy; } break;
                case 12: { CzySK12 = czy; } break;
                case 13: { CzySK13 = czy; } break;
                case 14: { CzySK14 = czy; } break;
                case 15: { CzySK15 = czy; } break;
                case 16: { CzySK16 = czy; } break;
                default:break;
            }
        }

        /// <summary>
        /// Writes raw text as slot iKol's sort order, with no conversion. The text must be "-" or a
        /// valid integer, because DajKolejnoscSortowaniaDla passes anything else to Int32.Parse.
        /// Numbers outside 1–16 are ignored.
        /// </summary>
        internal void UstawTekstZKolejnosciaSorotwaniaKolumny(int iKol, string txt)
        {
            switch (iKol)
            {
                case 1: { SK1 = txt; } break;
                case 2: { SK2 = txt; } break;
                case 3: { SK3 = txt; } break;
                case 4: { SK4 = txt; } break;
                case 5: { SK5 = txt; } break;
                case 6: { SK6 = txt; } break;
                case 7: { SK7 = txt; } break;
                case 8: { SK8 = txt; } break;
                case 9: { SK9 = txt; } break;
                case 10: { SK10 = txt; } break;
                case 11: { SK11 = txt; } break;
                case 12: { SK12 = txt; } break;
                case 13: { SK13 = txt; } break;
                case 14: { SK14 = txt; } break;
                case 15: { SK15 = txt; } break;
                case 16: { SK16 = txt; } break;
                default:break;
            }
        }

        /// <summary>
        /// Sets slot iKol's sort flag. When sorting is turned off, the slot's order text is reset
        /// to "4", so DajKolejnoscSortowaniaDla then returns 4 for it. Turning sorting on leaves
        /// the existing order text unchanged, so the position has to be set separately. Numbers
        /// outside 1–16 are ignored.
        /// </summary>
        internal void UstawCzySortowana(int iKol, bool czy)
        {
            switch (iKol)
            {
                // When czy is false, two PropertyChanged events follow in this order: first for
                // the CzySortowana property, then for the SK property of the same slot.
                case 1: { CzySortowana1 =czy; if (!czy) { SK1="4";} } break;
                case 2: { CzySortowana2 = czy; if (!czy) { SK2 = "4"; } } break;
                case 3: { CzySortowana3 = czy; if (!czy) { SK3 = "4"; } } break;
                case 4: { CzySortowana4 = czy; if (!czy) { SK4 = "4"; } } break;
                case 5: { CzySortowana5 = czy; if (!czy) { SK5 = "4"; } } break;
                case 6: { CzySortowana6 = czy; if (!czy) { SK6 = "4"; } } break;
                case 7: { CzySortowana7 = czy; if (!czy) { SK7 = "4"; } } break;
                case 8: { CzySortowana8 = czy; if (!czy) { SK8 = "4"; } } break;
                case 9: { CzySortowana9 = czy; if (!czy) { SK9 = "4"; } } break;
                case 10: { CzySortowana10 = czy; if (!czy) { SK10 = "4"; } } break;
                case 11: { CzySortowana11 = czy; if (!czy) { SK11 = "4"; } } break;
                case 12: { CzySortowana12 = czy; if (!czy) { SK12 = "4"; } } break;
                case 13: { CzySortowana13 = czy; if (!czy) { SK13 = "4"; } } break;
                case 14: { CzySortowana14 = czy; if (!czy) { SK14 = "4"; } } break;
                case 15: { CzySortowana15 = czy; if (!czy) { SK15 = "4"; } } break;
                case 16: { CzySortowana16 = czy; if (!czy) { SK16 = "4"; } } break;
                default:break;
            }
        }

        /// <summary>
        /// Sets slot iKol's direction flag, true for ascending; numbers outside 1–16 are ignored.
        /// Only the bool is stored, so DajKierunekSortowania can only ever yield Rosnacy or
        /// Malejacy.
        /// </summary>
        internal void UstawCzySortowanieRosnace(int iKol, bool czy)
        {
            switch (iKol)
            {
                case 1: { CzySortowanieRosnace1 = czy; } break;
                case 2: { CzySortowanieRosnace2 = czy; } break;
                case 3: { CzySortowanieRosnace3 = czy; } break;
                case 4: { CzySortowanieRosnace4 = czy; } break;
                case 5: { CzySortowanieRosnace5 = czy; } break;
                case 6: { CzySortowanieRosnace6 = czy; } break;
                case 7: { CzySortowanieRosnace7 = czy; } break;
                case 8: { CzySortowanieRosnace8 = czy; } break;
                case 9: { CzySortowanieRosnace9 = czy; } break;
                case 10: { CzySortowanieRosnace10 = czy; } break;
                case 11: { CzySortowanieRosnace11 = czy; } break;
                case 12: { CzySortowanieRosnace12 = czy; } break;
                case 13: { CzySortowanieRosnace13 = czy; } break;
                case 14: { CzySortowanieRosnace14 = czy; } break;
                case 15: { CzySortowanieRosnace15 = czy; } break;
                case 16: { CzySortowanieRosnace16 = czy; } break;
                default:break;
            }
        }

        /// <summary>
        /// Returns slot iDKolumny's sum flag. A number outside 1–16 returns false, the same answer
        /// as a column that is not summed.
        /// </summary>
        internal bool DajCzySumowanie(int iDKolumny)
        {
            switch (iDKolumny)
            {
                case 1: { return CzySK1; }
                case 2: { return CzySK2; }
                case 3: { return CzySK3; }
                case 4: { return CzySK4; }
                case 5: { return CzySK5; }
                case 6: { return CzySK6; }
                case 7: { return CzySK7; }
                case 8: { return CzySK8; }
                case 9: { return CzySK9; }
                case 10: { return CzySK10; }
                case 11: { return CzySK11; }
                case 12: { return CzySK12; }
                case 13: { return CzySK13; }
                case 14: { return CzySK14; }
                case 15: { return CzySK15; }
                case 16: { return CzySK16; }
                default:return false;
            }
        }

        /// <summary>
        /// Turns slot iDKolumny's ascending flag back into eKierunekSortowania: true gives Rosnacy,
        /// false gives Malejacy. A number outside 1–16 also gives Malejacy, as does a slot whose
        /// flag was never set.
        /// </summary>
        internal eKierunekSortowania DajKierunekSortowania(int iDKolumny)
        {
            switch (iDKolumny)
            {
                case 1: { return (CzySortowanieRosnace1 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 2: { return (CzySortowanieRosnace2 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 3: { return (CzySortowanieRosnace3 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 4: { return (CzySortowanieRosnace4 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 5: { return (CzySortowanieRosnace5 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 6: { return (CzySortowanieRosnace6 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 7: { return (CzySortowanieRosnace7 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 8: { return (CzySortowanieRosnace8 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 9: { return (CzySortowanieRosnace9 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 10: { return (CzySortowanieRosnace10 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 11: { return (CzySortowanieRosnace11 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 12: { return (CzySortowanieRosnace12 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 13: { return (CzySortowanieRosnace13 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 14: { return (CzySortowanieRosnace14 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 15: { return (CzySortowanieRosnace15 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                case 16: { return (CzySortowanieRosnace16 == false ? eKierunekSortowania.Malejacy : eKierunekSortowania.Rosnacy); }
                default: return eKierunekSortowania.Malejacy;
            }
        }

        /// <summary>
        /// Returns slot iDKolumny's sort position as an integer by parsing its SK text. For
        /// example, SK2 = "2" gives 2, and SK5 = "-" or "4" gives 4. A number outside 1–16 returns
        /// 4, the same value an unsorted slot reports.
        /// </summary>
        internal int DajKolejnoscSortowaniaDla(int iDKolumny)
        {
            switch (iDKolumny)
            {
                case 1: return ZmienKolejnoscSortowaniaStringToInt(SK1);
                case 2: return ZmienKolejnoscSortowaniaStringToInt(SK2); 
                case 3: return ZmienKolejnoscSortowaniaStringToInt(SK3); 
                case 4: return ZmienKolejnoscSortowaniaStringToInt(SK4); 
                case 5: return ZmienKolejnoscSortowaniaStringToInt(SK5); 
                case 6: return ZmienKolejnoscSortowaniaStringToInt(SK6); 
                case 7: return ZmienKolejnoscSortowaniaStringToInt(SK7); 
                case 8: return ZmienKolejnoscSortowaniaStringToInt(SK8); 
                case 9: return ZmienKolejnoscSortowaniaStringToInt(SK9); 
                case 10: return ZmienKolejnoscSortowaniaStringToInt(SK10); 
                case 11: return ZmienKolejnoscSortowaniaStringToInt(SK11); 
                case 12: return ZmienKolejnoscSortowaniaStringToInt(SK12); 
                case 13: return ZmienKolejnoscSortowaniaStringToInt(SK13); 
                case 14: return ZmienKolejnoscSortowaniaStringToInt(SK14); 
                case 15: return ZmienKolejnoscSortowaniaStringToInt(SK15); 
                case 16: return ZmienKolejnoscSortowaniaStringToInt(SK16); 
                default:return 4;
            }
        }

        /// <summary>
        /// Reverses DajStringKolejnosciSortowania for the texts it writes: "-" becomes 4, and digit
        /// texts are parsed. Null or non-numeric text makes Int32.Parse throw ArgumentNullException
        /// or FormatException, which propagates out of DajKolejnoscSortowaniaDla.
        /// </summary>
        private int ZmienKolejnoscSortowaniaStringToInt(string sk)
        {
            // The comparison is exact: only the single character "-" maps to 4, so "-1" falls
            // through and parses as -1.
            if (sk == "-")
                return 4;
            // Under the default integer style, surrounding whitespace and a leading sign are
            // accepted, so " 2" also yields 2.
            return Int32.Parse(sk);
        }

        /// <summary>
        /// Returns slot iDKolumny's filter flag. A number outside 1–16 returns false.
        /// </summary>
        internal bool DajCzyFiltr(int iDKolumny)
        {
            switch (iDKolumny)
            {
                case 1: return CzyFiltr1;
                case 2: return CzyFiltr2;
                case 3: return CzyFiltr3;
                case 4: return CzyFiltr4;
                case 5: return CzyFiltr5;
                case 6: return CzyFiltr6;
                case 7: return CzyFiltr7;
                case 8: return CzyFiltr8;
                case 9: return CzyFiltr9;
                case 10: return CzyFiltr10;
                case 11: return CzyFiltr11;
                case 12: return CzyFiltr12;
                case 13: return CzyFiltr13;
                case 14: return CzyFiltr14;
                case 15: return CzyFiltr15;
                case 16: return CzyFiltr16;
                default:return false;
            }
        }
    }
}
