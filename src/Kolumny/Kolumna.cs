/*
 * Describes one column of the block summary table and raises a change notification for every
 * property it sets. The column data type (Lp, attribute or formula) and the variable type drive
 * the flags CzyAtrybut, CzyFormula, CzySortowac, CzyAtrybutLubFormula, CzyMnoznik, CzyDokladnosc
 * and CzySumowanie. These flags are recomputed whenever TypDanychWKolumnie or TypZmiennej is set.
 * The main constructor fills the fields directly, using the same flag rules, and sets default
 * values. It also sets up the filter state: the column's distinct values are copied into two
 * filter collections and the filter strings start empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CAD_ZestawienieBlokow.Kolumny
{
	public class Kolumna : System.ComponentModel.INotifyPropertyChanged
	{
		private eIDKolumny _idKolumny;
		private eTypDanychWKolumnie _typDanychWKolumnie;
		private String _naglowek1;
		private String _naglowek2;
		private eTypZmiennej _typZmiennej;
		private double _mnoznik;
		private String _formula;
		private Boolean _czySumowanie;
		private List<String> _lstFiltrow;
		private int _dokladnosc;
		private String _nazwaAtrybutu;
		private Boolean _czyAtrybut;
		private Boolean _czyAtrybutLubFormula;
		private Boolean _czyFormula;
		private Boolean _czyMnoznik;
		private Boolean _czyDokladnosc;
		private Boolean _czySortowac;
		private int _kolejnoscSortowania;
		private eKierunekSortowania _kierunekSortowania;
		private string _sFiltrSlowny;
		private string _sFiltrLiczWartosc1;
		private string _sFiltrLiczWartosc2;
		private string _sFiltrLiczOperator1;
		private string _sFiltrLiczOperator2;
		private bool _bFiltrLiczCzyAND;
		private bool _bCzyFiltr;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Every caller in this class passes the property name explicitly, so the CallerMemberName
		/// default is not relied on.
		/// </summary>
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
			}
		}

		public eIDKolumny IDKolumny
		{
			get { return _idKolumny; }
			set
			{ _idKolumny = value; OnPropertyChanged("IDKolumny"); }
		}

		public eTypDanychWKolumnie TypDanychWKolumnie
		{
			get { return _typDanychWKolumnie; }
			set
			{
				_typDanychWKolumnie = value;
				OnPropertyChanged("TypDanychWKolumnie");
				// These flag setters run after the type is stored, so each raises its own change
				// notification.
				CzyAtrybut = _typDanychWKolumnie == eTypDanychWKolumnie.Atrybut;
				CzyFormula = _typDanychWKolumnie == eTypDanychWKolumnie.Formula;
				// Sorting is offered for every type except the Lp column. Example: switching to
				// Formula gives CzyAtrybut false, CzyFormula true, CzySortowac true and
				// CzyAtrybutLubFormula true.
				CzySortowac = _typDanychWKolumnie != eTypDanychWKolumnie.Lp;
				CzyAtrybutLubFormula = _typDanychWKolumnie == eTypDanychWKolumnie.Atrybut || _typDanychWKolumnie == eTypDanychWKolumnie.Formula;
			}
		}

		public string Naglowek1
		{
			get { return _naglowek1; }
			set
			{ _naglowek1 = value; OnPropertyChanged("Naglowek1"); }
		}
		public string Naglowek2
		{
			get { return _naglowek2; }
			set
			{ _naglowek2 = value; OnPropertyChanged("Naglowek2"); }
		}
		public eTypZmiennej TypZmiennej
		{
			get { return _typZmiennej; }
			set
			{
				_typZmiennej = value; OnPropertyChanged("TypZmiennej");
				// The multiplier and summing apply to every type except String; precision applies
				// only to Double. Example: Int gives CzyMnoznik true, CzyDokladnosc false and
				// CzySumowanie true.
				CzyMnoznik = _typZmiennej != eTypZmiennej.String;
				CzyDokladnosc = _typZmiennej == eTypZmiennej.Double;
				// Any CzySumowanie value chosen earlier is overwritten each time the variable type
				// is set.
				CzySumowanie = _typZmiennej != eTypZmiennej.String;
			}
		}

		public double Mnoznik
		{
			get { return _mnoznik; }
			set
			{ _mnoznik = value; OnPropertyChanged("Mnoznik"); }
		}

		public string Formula
		{
			get { return _formula; }
			set
			{ _formula = value; OnPropertyChanged("Formula"); }
		}

		public bool CzySumowanie
		{
			get { return _czySumowanie; }
			set
			{ _czySumowanie = value; OnPropertyChanged("CzySumowanie"); }
		}

		/// <summary>
		/// Replacing the list raises a notification; adding items to it or removing them does not.
		/// </summary>
		public List<string> LstFiltrow
		{
			get { return _lstFiltrow; }
			set
			{ _lstFiltrow = value; OnPropertyChanged("LstFiltrow"); }
		}

		public int Dokladnosc
		{
			get { return _dokladnosc; }
			set
			{ _dokladnosc = value; OnPropertyChanged("Dokladnosc"); }
		}

		public string NazwaAtrybutu
		{
			get { return _nazwaAtrybutu; }
			set
			{ _nazwaAtrybutu = value; OnPropertyChanged("NazwaAtrybutu"); }
		}
		public bool CzyAtrybut
		{
			get { return _czyAtrybut; }
			set
			{
				_czyAtrybut = value; OnPropertyChanged("CzyAtrybut");
			}
		}
		public bool CzyAtrybutLubFormula
		{
			get { return _czyAtrybutLubFormula; }
			set
			{
				_czyAtrybutLubFormula = value; OnPropertyChanged("CzyAtrybutLubFormula");
			}
		}
		public bool CzyFormula
		{
			get { return _czyFormula; }
			set
			{
				_czyFormula = value; OnPropertyChanged("CzyFormula");
			}
		}
		public bool CzyMnoznik
		{
			get { return _czyMnoznik; }
			set
			{
				_czyMnoznik = value; OnPropertyChanged("CzyMnoznik");
			}
		}
		public bool CzyDokladnosc
		{
			get { return _czyDokladnosc; }
			set
			{
				_czyDokladnosc = value; OnPropertyChanged("CzyDokladnosc");
			}
		}
		public bool CzySortowac
		{
			get { return _czySortowac; }
			set
			{ _czySortowac = value; OnPropertyChanged("CzySortowac"); }
		}
		/// <summary>
		/// A plain integer with no range check; the main constructor starts it at 4.
		/// </summary>
		public int KolejnoscSortowania
		{
			get { return _kolejnoscSortowania; }
			set
			{
				_kolejnoscSortowania = value;
				OnPropertyChanged("KolejnoscSortowania");
			}
		}
		public eKierunekSortowania KierunekSortowania
		{
			get {
				return _kierunekSortowania;
			}
			set
			{
				_kierunekSortowania = value;
				OnPropertyChanged("KierunekSortowania");
			}
		}
		//---------Wartości do filrowania sa udostpniane -----
		public System.Collections.ObjectModel.ObservableCollection<String> LstFiltrStringiAll { get; set; }
		/// <summary>
		/// Both filter collections are auto-properties without change notification. The main
		/// constructor fills them with the same distinct values, and item edits are reported only
		/// through the ObservableCollection's own events.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<String> LstFiltrStringiPoFiltrowaniu { get; set; }

		public String SFiltrSlowny
		{
			get { return _sFiltrSlowny; }
			set
			{
				_sFiltrSlowny = value;
				OnPropertyChanged("SFiltrSlowny");
			}
		}
		public String SFiltrLiczWartosc1
		{
			get { return _sFiltrLiczWartosc1; }
			set
			{
				_sFiltrLiczWartosc1 = value;
				OnPropertyChanged("SFiltrLiczWartosc1");
			}
		}
		public String SFiltrLiczWartosc2
		{
			get { return _sFiltrLiczWartosc2; }
			set
			{
				_sFiltrLiczWartosc2 = value;
				OnPropertyChanged("SFiltrLiczWartosc2");
			}
		}
		public String SFiltrLiczOperator1
		{
			get { return _sFiltrLiczOperator1; }
			set
			{
				_sFiltrLiczOperator1 = value;
				OnPropertyChanged("SFiltrLiczOperator1");
			}
		}
		public String SFiltrLiczOperator2
		{
			get { return _sFiltrLiczOperator2; }
			set
			{
				_sFiltrLiczOperator2 = value;
				OnPropertyChanged("SFiltrLiczOperator2");
			}
		}
		/// <summary>
		/// Starts true in the main constructor, unlike BCzyFiltr, which starts false.
		/// </summary>
		public Boolean BFiltrLiczCzyAND
		{
			get { return _bFiltrLiczCzyAND; }
			set
			{
				_bFiltrLiczCzyAND = value;
				OnPropertyChanged("BFiltrLiczCzyAND");
			}
		}
		public Boolean BCzyFiltr
		{
			get
			{
				return _bCzyFiltr;
			}
			set
			{
				_bCzyFiltr = value;
				OnPropertyChanged("BCzyFiltr");
			}
		}

		/// <summary>
		/// Leaves every field at its default value: both filter collections and all strings stay
		/// null, Mnoznik and Dokladnosc are 0, and no flag is derived.
		/// </summary>
		public Kolumna()
		{
		}

		/// <summary>
		/// Assigns fields instead of properties, so no notifications fire and the flag rules of the
		/// two type setters are repeated below. A change to those rules must be made in both
		/// places.
		/// </summary>
		public Kolumna(eIDKolumny idKol, eTypDanychWKolumnie td, eTypZmiennej tz, List<string> lstWart, string formula = "", string nazwaAtr = "")
		{
			_idKolumny = idKol;
			_typDanychWKolumnie = td;
			// Precision starts at 2 for every type.
			_dokladnosc = 2;
			// Formula text is kept only for Formula columns; any other type stores an empty
			// string.
			_formula = td == eTypDanychWKolumnie.Formula ? formula : "";
			// The attribute name serves as both the first header and NazwaAtrybutu. For the Lp
			// column that KolekcjaKolumn creates, it is the empty default.
			_naglowek1 = nazwaAtr;
			_naglowek2 = "-";
			_typZmiennej = tz;
			// A multiplier of 1.0 leaves values unchanged until it is edited.
			_mnoznik = 1.0;
			_kolejnoscSortowania = 4;
			_kierunekSortowania = eKierunekSortowania.Malejacy;
			_nazwaAtrybutu = nazwaAtr;
			_czyAtrybut = _typDanychWKolumnie == eTypDanychWKolumnie.Atrybut;
			_czyFormula = _typDanychWKolumnie == eTypDanychWKolumnie.Formula;
			_czyMnoznik = _typZmiennej != eTypZmiennej.String;
			_czyDokladnosc = _typZmiennej == eTypZmiennej.Double;
			_czySortowac = _typDanychWKolumnie != eTypDanychWKolumnie.Lp;
			_czyAtrybutLubFormula = _typDanychWKolumnie == eTypDanychWKolumnie.Atrybut || _typDanychWKolumnie == eTypDanychWKolumnie.Formula;

			//-----  filtry -----
			LstFiltrStringiAll = new System.Collections.ObjectModel.ObservableCollection<string>();
			LstFiltrStringiPoFiltrowaniu = new System.Collections.ObjectModel.ObservableCollection<string>();
			// Duplicates are dropped and first occurrences keep their order. The caller's list is
			// not changed, because a new list is created. Example: a, b, a gives a, b in both
			// filter collections. A null list throws here.
			lstWart = lstWart.Distinct().ToList();
			
			foreach(var w in lstWart)
			{
				LstFiltrStringiAll.Add(w);
				LstFiltrStringiPoFiltrowaniu.Add(w);
			}

			_sFiltrSlowny = "";
			_sFiltrLiczWartosc1 = "";
			_sFiltrLiczWartosc2 = "";
			_sFiltrLiczOperator1 = "";
			_sFiltrLiczOperator2 = "";
			_bFiltrLiczCzyAND = true;
			// The column starts with no filter active.
			_bCzyFiltr = false;
		}

	}
}
