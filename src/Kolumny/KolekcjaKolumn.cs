using CAD_ZestawienieBlokow.Dane;
using System;
using System.Collections.Generic;

namespace CAD_ZestawienieBlokow.Kolumny
{
	/// <summary>
	/// Klasa przechowuje zbiór informacji o kolumnach, które po wszytkie zostaną wyświetlone
	/// </summary>
	public class KolekcjaKolumn
	{
		public System.Collections.ObjectModel.ObservableCollection<Kolumna> LstKolumna = new System.Collections.ObjectModel.ObservableCollection<Kolumna>();

		public List<Atrybut> LstAtrybutow = new List<Atrybut>();

		public KolekcjaKolumn()
		{
		}
		/// <summary>
		/// Konstruktor klasy w którym sa rejestrowane żytkownika
		/// </summary>
		/// <param name="lstStrAtryb">Lista zobiorów atrybutów dla poszczególnych bloków </param>
		public KolekcjaKolumn(List<Atrybut> lstStrAtryb)
		{
			// Sixteen identifiers in order; index i picks the identifier for the i-th attribute
			// column, with K1 reserved for the ordinal column.
			List<eIDKolumny> lstID = new List<eIDKolumny>() { eIDKolumny.K1, eIDKolumny.K2, eIDKolumny.K3, eIDKolumny.K4, eIDKolumny.K5, eIDKolumny.K6, eIDKolumny.K7, eIDKolumny.K8, eIDKolumny.K9, eIDKolumny.K10, eIDKolumny.K11, eIDKolumny.K12, eIDKolumny.K13, eIDKolumny.K14, eIDKolumny.K15, eIDKolumny.K16 };

			// The first column is always the ordinal number column (Lp), created before any
			// attribute column.
			LstKolumna.Add(new Kolumna(eIDKolumny.K1, eTypDanychWKolumnie.Lp, eTypZmiennej.Int, new List<string>()));
			int i = 1;
			foreach (var atrybut in lstStrAtryb)
			{
				// Caps attribute columns at 15 (i runs 1..15) so lstID[i] never goes past K16;
				// further attributes are skipped and also left out of LstAtrybutow.
				if (i < 16)
				{
					LstAtrybutow.Add(atrybut);
					LstKolumna.Add(new Kolumna(lstID[i], eTypDanychWKolumnie.Atrybut, eTypZmiennej.String, new List<string>(), "", atrybut.Nazwa));
					i++;
				}
			}
		}

		/// <summary>
		/// Metoda zastępująca zapamiętaną listę atrybutów listą aktualną
		/// </summary>
		/// <param name="lstAtr">Lista atrybutów aktualnych</param>
		internal void SprawdzCzyListaAtrybutowAktualna(List<Atrybut> lstAtr)
		{
			// Clears and refills in place so anything holding a reference to LstAtrybutow sees the
			// new contents.
			LstAtrybutow.Clear();
			foreach (Atrybut atr in lstAtr)
			{
				LstAtrybutow.Add(atr);
			}
		}
	}
}
