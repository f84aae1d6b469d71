/*
 * Holds block data read from a drawing for a block summary and reports changes to data binding.
 * Atrybut and DaneBloku are plain holders: a block has a name and a list of attributes.
 * DaneDoZestawieniaBlokow keeps two source lists, one for the whole drawing and one for a
 * fragment. It copies the list that matches ZakresDoZestawienia into the displayed collection.
 * Each refill rebuilds a list with one block per name, headed by an empty placeholder, and resets
 * the selection to that placeholder, which raises DaneZmieniono.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace CAD_ZestawienieBlokow.Dane
{
	public class Atrybut
	{

		public String Nazwa { get; set; }
		public String Wartosc { get; set; }
		public String IDAtrybutu { get; set; }

		public Atrybut()
		{
		}
	}
	

	public class DaneBloku
	{
		public String Nazwa { get; set; }

		public List<Atrybut> LstAtrybutow { get; set; }
		
		public DaneBloku()
		{
		}
	}

	/// <summary>
	/// Klasa przytrzymuje dane na temat bloków
	/// </summary>
	public class DaneDoZestawieniaBlokow : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Source list for the whole-drawing scope. It is a public field, so writing it directly
		/// skips the refill that the LstDaneWszystkichBlokow_CALYRYSUNEK setter performs.
		/// </summary>
		public List<DaneBloku> _lstDaneWszystkichBlokow_CALYRYSUNEK;
		public List<DaneBloku> _lstDaneWszystkichBlokow_FRAGMENT;
		private ObservableCollection<DaneBloku> _lstDaneBlokowBezPowtorzen;
		private DaneBloku _wybranyDaneBloku;

		/// <summary>
		/// Displayed block list. PrzepiszDo_lstDaneWszystkichBlokow clears and refills this same
		/// instance, so bindings see the item changes, while the LstDaneWszystkichBlokow setter
		/// replaces the instance itself.
		/// </summary>
		public ObservableCollection<DaneBloku> _lstDaneWszystkichBlokow;
		
		private eZakresDoZestawienia _zakresDoZestawienia;
		
		private bool _czyPrzyciskWyboruEntycjiWidoczny;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Raised from the WybranyDaneBloku setter, with the selected block's name passed as both
		/// arguments.
		/// </summary>
		public event Action<String, String> DaneZmieniono;

		public List<DaneBloku> LstDaneWszystkichBlokow_CALYRYSUNEK
		{
			get { return _lstDaneWszystkichBlokow_CALYRYSUNEK; }
			set
			{
				_lstDaneWszystkichBlokow_CALYRYSUNEK = value;
				// The new list is copied into the display whatever the current scope is. A null
				// value is stored but leaves the display unchanged.
				PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_CALYRYSUNEK);
				OnPropertyChanged("LstDaneWszystkichBlokow_CALYRYSUNEK");
			}
		}
		public List<DaneBloku> LstDaneWszystkichBlokow_FRAGMENT
		{
			get { return _lstDaneWszystkichBlokow_FRAGMENT; }
			set
			{
				_lstDaneWszystkichBlokow_FRAGMENT = value;
				PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_FRAGMENT);
				OnPropertyChanged("LstDaneWszystkichBlokow_FRAGMENT");
			}
		}

		public ObservableCollection<DaneBloku> LstDaneBlokowBezPowtorzen
		{
			get { return _lstDaneBlokowBezPowtorzen; }
			set
			{
				_lstDaneBlokowBezPowtorzen = value;
				OnPropertyChanged("LstDaneBlokowBezPowtorzen");
			}
		}
		/// <summary>
		/// Wybrany blok po zmienie bloków wykona metodę DaneZmieniono
		/// </summary>
		public DaneBloku WybranyDaneBloku
		{
			get { return _wybranyDaneBloku; }
			set
			{
				_wybranyDaneBloku = value;
				OnPropertyChanged("WybranyDaneBloku");
				// Setting the selection to null raises only the property notification, not
				// DaneZmieniono.
				if (DaneZmieniono != null && _wybranyDaneBloku != null)
				{
					DaneZmieniono(_wybranyDaneBloku.Nazwa, _wybranyDaneBloku.Nazwa);
				}
			}
		}

		/// <summary>
		/// Lista bloków aktualnie wybranych
		/// </summary>
		public ObservableCollection<DaneBloku> LstDaneWszystkichBlokow
		{
			get { return _lstDaneWszystkichBlokow; }
			set
			{
				_lstDaneWszystkichBlokow = value;
				UstawListeBlokowBezPowtorzen();
				OnPropertyChanged("LstDaneWszystkichBlokow");
			}
		}

		/// <summary>
		/// Rebuilds LstDaneBlokowBezPowtorzen from the displayed list, keeping the first block of
		/// each name after an empty-named placeholder. Example: blocks A, B, A give "", A, B, and
		/// the first A is kept with its attributes. A block with an empty name matches the
		/// placeholder and is dropped.
		/// </summary>
		public void UstawListeBlokowBezPowtorzen()
		{
			LstDaneBlokowBezPowtorzen.Clear();
			LstDaneBlokowBezPowtorzen.Add(new DaneBloku() { Nazwa = "", LstAtrybutow = new List<Atrybut>() });
			foreach (var item in _lstDaneWszystkichBlokow)
				if (LstDaneBlokowBezPowtorzen.Where(p => p.Nazwa == item.Nazwa).ToList().Count < 1)
					LstDaneBlokowBezPowtorzen.Add(item);
			// The placeholder that was just added makes this test true, so each rebuild resets the
			// selection to the placeholder.
			if (LstDaneBlokowBezPowtorzen.Count > 0)
				WybranyDaneBloku = LstDaneBlokowBezPowtorzen.First();
		}
		public eZakresDoZestawienia ZakresDoZestawienia
		{
			get { return _zakresDoZestawienia; }
			set
			{
				_zakresDoZestawienia = value;
				
				if (_zakresDoZestawienia == eZakresDoZestawienia.CalyRysunek)
					PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_CALYRYSUNEK);
				else
					PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_FRAGMENT);
				// The entity-selection button is shown only for the fragment scope.
				CzyPrzyciskWyboruEntycjiWidoczny = _zakresDoZestawienia == eZakresDoZestawienia.Fragment;
				OnPropertyChanged("ZakresDoZestawienia");
			}
		}

		private void PrzepiszDo_lstDaneWszystkichBlokow(List<DaneBloku> lstDane)
		{
			// A null source list is ignored and the current display stays as it is.
			if (lstDane != null)
			{
				_lstDaneWszystkichBlokow.Clear();
				foreach ( var db in lstDane)
				{
					_lstDaneWszystkichBlokow.Add(db);
				}
				UstawListeBlokowBezPowtorzen();
			}
		}

		public void PobierzDaneZeWskazania()
		{
			ZapytaniaDoRysunku.DajListeNazwBlokowZeWskazania(this);
			// Copies the fragment list into the display even when the whole-drawing scope is
			// selected.
			PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_FRAGMENT);
		}

		/// <summary>
		/// Repeats the scope-based refill of the ZakresDoZestawienia setter, but does not change
		/// the button visibility or raise a notification for the scope.
		/// </summary>
		public void PrzepiszListe_lstDaneWszystkichBlokow()
		{
			if (ZakresDoZestawienia == eZakresDoZestawienia.CalyRysunek)
				PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_CALYRYSUNEK);
			else
				PrzepiszDo_lstDaneWszystkichBlokow(_lstDaneWszystkichBlokow_FRAGMENT);
		}

		public bool CzyPrzyciskWyboruEntycjiWidoczny
		{
			get { return _czyPrzyciskWyboruEntycjiWidoczny; }
			set
			{
				_czyPrzyciskWyboruEntycjiWidoczny = value;
				OnPropertyChanged("CzyPrzyciskWyboruEntycjiWidoczny");
			}
		}

		public DaneDoZestawieniaBlokow()
		{
			_lstDaneWszystkichBlokow_FRAGMENT = new List<DaneBloku>();
			_lstDaneWszystkichBlokow_CALYRYSUNEK = new List<DaneBloku>();
			_lstDaneWszystkichBlokow = new ObservableCollection<DaneBloku>();
			_lstDaneBlokowBezPowtorzen = new ObservableCollection<DaneBloku>();
			// Set through the property after the collections exist, because the setter clears
			// _lstDaneWszystkichBlokow and rebuilds the unique list. It also makes the selection
			// button visible.
			ZakresDoZestawienia = eZakresDoZestawienia.Fragment;
		}

		public void PobierzFragmentRysunku()
		{
		}
	}
}
