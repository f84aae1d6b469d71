/*
 * Registers the ZEBLOK command (also callable as the Lisp function ZEBLOK123) and the LiPS
 * command. ZEBLOK123 does anything only when it gets exactly one argument, the string "123". It
 * then fills one DaneDoZestawieniaBlokow object from two drawing queries. If the fragment list is
 * non-empty, it switches the object to fragment scope. It then opens the statement window modally,
 * or warns when the whole-drawing list is empty. ListPreSelected prints each object in the implied
 * selection to the command line.
 */
using CAD_ZestawienieBlokow.Dane;
using Gssoft.Gscad.ApplicationServices;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.EditorInput;
using Gssoft.Gscad.Runtime;
using System.Windows.Forms;

namespace CAD_ZestawienieBlokow
{
    public class CAD_Polecenia
    {
        [CommandMethod("ZEBLOK", CommandFlags.UsePickSet)]
        [LispFunction("ZEBLOK123")]
        public void ZEBLOK123(ResultBuffer resbuf)
        {
            // With no argument buffer there is nothing to check, so the call ends silently.
            if (resbuf == null)
                return;
            TypedValue[] args = resbuf.AsArray();
            // The "as string" cast gives null when the first value is not text, so the "123" test
            // below fails instead of throwing.
            string first = args.Length > 0 ? args[0].Value as string : null;
            if (args.Length == 1 && (first == "123"))
            {
                DaneDoZestawieniaBlokow DDZB = new DaneDoZestawieniaBlokow();
                // The pre-selection query runs before the whole-drawing query, and both write into
                // the same data object.
                ZapytaniaDoRysunku.DajListeNazwBlokowZZaznaczeniaPrzedWywolaniemPolecenia(DDZB);           
                ZapytaniaDoRysunku.DajListeNazwBlokowZCalegoRysunku(DDZB);
                // A non-empty fragment list means the pre-selection yielded entries, so the
                // statement is limited to that fragment before the window sees the data.
                if (DDZB.LstDaneWszystkichBlokow_FRAGMENT.Count > 0)
                {

                    DDZB.ZakresDoZestawienia = eZakresDoZestawienia.Fragment;
                    DDZB.PrzepiszListe_lstDaneWszystkichBlokow();
                }
                // The whole-drawing list decides whether there is anything to show at all, even
                // when a fragment was found.
                if (DDZB.LstDaneWszystkichBlokow_CALYRYSUNEK.Count > 0 )
                {
                   
                    Okno_ZestawienieBlokow OknoDodajBlokow = new Okno_ZestawienieBlokow();
                    OknoDodajBlokow.PrzekazObiektZDanymi(DDZB);
                    // ShowModalDialog blocks until the window is closed.
                    Gssoft.Gscad.ApplicationServices.Application.ShowModalDialog(OknoDodajBlokow);
                    
                }
                else
                {
                    MessageBox.Show("W rysunku nie znaleziono bloków", "Zestawienie bloków", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }


            }
        }

    

        [CommandMethod("LiPS", CommandFlags.UsePickSet)]
        public static void ListPreSelected()
        {
            Document vDoc = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor vEd = vDoc.Editor;
            // Implied Selection
            PromptSelectionResult vSelRes = vEd.SelectImplied();
            // Any status other than OK, such as no pre-selection, is printed instead of listing
            // objects.
            if (vSelRes.Status == PromptStatus.OK)
            {
                // Objects are only opened for read and nothing is committed.
                using (Transaction vTr = vDoc.Database.TransactionManager.StartTransaction())
                {
                    foreach (var vIdObj in vSelRes.Value.GetObjectIds())
                    {
                        Entity vEn = vTr.GetObject(vIdObj, OpenMode.ForRead) as Entity;
                        vEd.WriteMessage("\n..." + vEn.ToString());
                    }
                }
            }
            else
            { vEd.WriteMessage("\n...SelectionResult.Status=" + vSelRes.Status.ToString()); }
        }





    }
}
