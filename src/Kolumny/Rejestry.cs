/*
 * Stores and reads an exchange file path, a column name and a window position under one key in the
 * current user's registry, and builds the exchange file path. The path is the current drawing's
 * directory plus the block name, an underscore, the version and a .wym extension. Example: drawing
 * D:\Proj\plan.dwg, block B and version 2 give D:\Proj\B_2.wym. Every reader opens the key with
 * CreateSubKey, so a missing key is created empty and the default value given in that reader is
 * returned.
 */
using System;
using Microsoft.Win32;
using Registry = Microsoft.Win32.Registry;

using Gssoft.Gscad.ApplicationServices;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.EditorInput;
using Gssoft.Gscad.Geometry;
using Gssoft.Gscad.GraphicsInterface;
using Gssoft.Gscad.Runtime;

using Application = Gssoft.Gscad.ApplicationServices.Core.Application;

namespace CAD_ZestawienieBlokow.Kolumny
{
	public static class Rejestry
	{
		/// <summary>
		/// Metoda zapisiująca do rejestru informacje o kolumnach do wymiany pomiędzy programem CAD i excelem
		/// </summary>
		/// <param name="nazwaBloku">Nazwa bloku</param>
		/// <param name="wersja">Wersja</param>
		/// <param name="nazwaKolumny">Nazwa kolumny w rejestrach</param>
		/// <param name="oknoLeft">Pozycja na ekranie okna w osi Left</param>
		/// <param name="oknoTop">Pozycja na ekranie okna w osi Top</param>
		/// <returns>Zwraca ściężkę do klolumny</returns>
		public static string ZapiszDaneWRejestrach(string nazwaBloku, string wersja, string nazwaKolumny, double oknoLeft, double oknoTop)
		{
			string sciezkaDoPlikuWMY = "";

			string pathBazaDanych = Application.DocumentManager.CurrentDocument.Database.Filename;
			string katalogRysunku = System.IO.Path.GetDirectoryName(pathBazaDanych);

			sciezkaDoPlikuWMY = katalogRysunku + "\\" + nazwaBloku + "_" + wersja + ".wym";

			string regPath = @"SOFTWARE\CAD_ZestawienieBlokow\Dane";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(regPath);
			if (rk != null)
			{

				rk.SetValue("sciezkaDoPliku", sciezkaDoPlikuWMY);
				rk.SetValue("nazwaKolumny", nazwaKolumny);
				rk.SetValue("oknoLeft", oknoLeft.ToString());
				rk.SetValue("oknoTop", oknoTop.ToString());
			}
			rk.Close();
			return sciezkaDoPlikuWMY;
		}

		/// <summary>
		/// Builds the same path as ZapiszDaneWRejestrach without touching the registry.
		/// </summary>
		public static string DajSciezkeDoPlikuWymianyDlaAktualnegoBloku(string nazwaBloku, string wersja)
		{
			string sciezkaDoPlikuWMY = "";

			string pathBazaDanych = Application.DocumentManager.CurrentDocument.Database.Filename;
			string katalogRysunku = System.IO.Path.GetDirectoryName(pathBazaDanych);

			sciezkaDoPlikuWMY = katalogRysunku + "\\" + nazwaBloku + "_" + wersja + ".wym";
			return sciezkaDoPlikuWMY;
		}

		public static string CzytajSciezkeDoPlikuWRejestrach(string nazwaBloku, string wersja)
		{
			string pathNaStacji = "";
			string sciezkaDoPlikuWMY = "";

			string pathBazaDanych = Application.DocumentManager.CurrentDocument.Database.Filename;
			string katalogRysunku = System.IO.Path.GetDirectoryName(pathBazaDanych);

			sciezkaDoPlikuWMY = katalogRysunku + "\\" + nazwaBloku + "_" + wersja + ".wym";

			string regPath = @"SOFTWARE\CAD_ZestawienieBlokow\Dane";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(regPath);
			if (rk != null)
			{
				// If no path was saved, the path computed for this block and version is returned
				// instead.
				pathNaStacji = rk.GetValue("sciezkaDoPliku", sciezkaDoPlikuWMY).ToString();
			}
			rk.Close();
			return pathNaStacji;
		}

		public static string CzytajNAzweKolumnyWRejestrach()
		{
			string nazwaKoumny= "";

			string regPath = @"SOFTWARE\CAD_ZestawienieBlokow\Dane";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(regPath);
			if (rk != null)
			{
				// Falls back to Kol1 if no column name was saved.
				nazwaKoumny = rk.GetValue("nazwaKolumny", "Kol1").ToString();
			}
			rk.Close();
			return nazwaKoumny;
		}

		public static double CzytajOKNOTopWRejestrach()
		{
			double wartosc = 0;

			string regPath = @"SOFTWARE\CAD_ZestawienieBlokow\Dane";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(regPath);
			if (rk != null)
			{
				// A missing value reads as "0", which converts to 0.
				wartosc = Convert.ToDouble(rk.GetValue("oknoTop", "0").ToString());
			}
			rk.Close();
			return wartosc;
		}

		public static double CzytajOKNOLeftWRejestrach()
		{
			double wartosc = 0;

			string regPath = @"SOFTWARE\CAD_ZestawienieBlokow\Dane";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(regPath);
			if (rk != null)
			{
				wartosc = Convert.ToDouble(rk.GetValue("oknoLeft", "0").ToString());
			}
			rk.Close();
			return wartosc;
		}
	}
}
