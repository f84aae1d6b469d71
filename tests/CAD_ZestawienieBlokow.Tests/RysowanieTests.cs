/*
 * Checks that RysujTabele asks for an insertion point and rejects text that is not a point. Each
 * non-empty cell must be drawn as a closed polyline frame plus a centred MText, on their own
 * layers, scaled by DIMSCALE and placed in the rotated UCS. The test sets registry colours,
 * DIMSCALE and the UCS before drawing, then reads model space back in a new transaction. A second
 * call with a cancelled point checks that nothing more is added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CAD_ZestawienieBlokow.Dane;
using CAD_ZestawienieBlokow.Wynik;
using Gssoft.Gscad.ApplicationServices;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.Geometry;
using Microsoft.Win32;
using Xunit;
using Application = Gssoft.Gscad.ApplicationServices.Core.Application;

namespace CAD_ZestawienieBlokow.Tests
{
    /// <summary>
    /// "Wstaw do rysunku": tabela rysowana w punkcie wpisanym w linii poleceń.
    /// </summary>
    public class RysowanieTests : Rysunek
    {
        /// <summary>
        /// Key whose values the test sets before drawing; the frame and text colours asserted below
        /// follow from them.
        /// </summary>
        const string kluczKolorow = @"Software\AMS\<<Unnamed Profile>>\Ogolny\Konfig\Kolory";

        static void Punkty(double[] oczekiwane, Point2d p)
        {
            // Six decimal places absorb floating-point error in sums such as 100 + 28.8.
            Assert.Equal(oczekiwane[0], p.X, 6);
            Assert.Equal(oczekiwane[1], p.Y, 6);
        }

        [Fact]
        public void Tabela_ramki_i_teksty_wg_szerokosci_DIMSCALE_i_obroconego_UCS()
        {
            Document doc = Otworz("ZAWOR; 10,20; DN=50");
            using (RegistryKey kolory = Registry.CurrentUser.CreateSubKey(kluczKolorow))
            {
                // Setting one value and deleting the other fixes both colours whatever an earlier
                // run left in the key; the frames are then expected in colour 5 and the texts in
                // colour 1.
                kolory.SetValue("018", "5");
                kolory.DeleteValue("025", false);
            }
            // DIMSCALE 2 doubles the widths; it is global state, so the finally block puts it back
            // to 1 for other tests.
            Application.SetSystemVariable("DIMSCALE", 2);
            doc.Editor.CurrentUserCoordinateSystem = Matrix3d.Rotation(Math.PI / 2, Vector3d.ZAxis, new Point3d(0, 0, 0));
            // The first answer is not a point, so "Invalid point." is written and the prompt
            // repeats before 100,50 is accepted.
            Wpisz("nie punkt", "100,50");
            try
            {
                RysowanieWRysunku.RysujTabele(new ObservableCollection<Wiersz>
                {
                    new Wiersz { Cell1 = "Lp", Cell2 = "DN" },
                    new Wiersz { Cell1 = "1", Cell3 = "50" }
                });
            }
            finally
            {
                Application.SetSystemVariable("DIMSCALE", 1.0);
            }

            Assert.Contains("Wskaż punkt wstawienia tabeli: \nInvalid point.", LiniaPolecen.ToString());
            List<Polyline> ramki;
            List<MText> teksty;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)tr.GetObject(doc.Database.LayerTableId, OpenMode.ForRead);
                foreach (string warstwa in new[] { "WykazaBlokow-Linie", "WykazaBlokow-Teksty" })
                    Assert.Equal(3, ((LayerTableRecord)tr.GetObject(lt[warstwa], OpenMode.ForRead)).Color.ColorIndex);
                List<DBObject> model = ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(doc.Database), OpenMode.ForRead))
                    .Select(id => tr.GetObject(id, OpenMode.ForRead)).ToList();
                ramki = model.OfType<Polyline>().ToList();
                teksty = model.OfType<MText>().ToList();
            }

            // Punkt (100,50) w UCS obróconym o 90° to (-50,100); kolumny idą w górę (+Y świata),
            // wiersze w prawo (+X). Szerokość: (2 znaki * 2.2 + 10) * 2 = 28.8 dla każdej kolumny
            // (kolumna 3 ma tylko "50": 28.8), wysokość wiersza 20. Komórka 3 stoi za kolumnami 1
            // i 2, choć komórka 2 jej wiersza jest pusta.
            Assert.Equal(4, ramki.Count);
            Assert.All(ramki, r => Assert.Equal("WykazaBlokow-Linie", r.Layer));
            Assert.All(ramki, r => Assert.Equal(5, r.Color.ColorIndex));
            // Five vertices: the four corners and then the start point again, which closes the
            // frame.
            Assert.Equal(5, ramki[0].NumberOfVertices);
            double[][] rogi = { new[] { -50, 100.0 }, new[] { -30, 100.0 }, new[] { -30, 128.8 }, new[] { -50, 128.8 }, new[] { -50, 100.0 } };
            for (int i = 0; i < 5; i++)
                Punkty(rogi[i], ramki[0].GetPoint2dAt(i));
            // ramki[1] is row 1, column 2, one width (28.8) higher; ramki[2] is row 2, one row
            // height (20) to the right; ramki[3] is row 2, column 3, two widths up at 157.6.
            Punkty(new[] { -50, 128.8 }, ramki[1].GetPoint2dAt(0));
            Punkty(new[] { -30, 100.0 }, ramki[2].GetPoint2dAt(0));
            Punkty(new[] { -30, 157.6 }, ramki[3].GetPoint2dAt(0));

            Assert.Equal(new[] { "Lp", "DN", "1", "50" }, teksty.Select(t => t.Contents));
            MText pierwszy = teksty[0];
            Assert.Equal("WykazaBlokow-Teksty", pierwszy.Layer);
            Assert.Equal(1, pierwszy.Color.ColorIndex);
            Assert.Equal(AttachmentPoint.MiddleCenter, pierwszy.Attachment);
            Assert.Equal(Math.PI / 2, pierwszy.Rotation, 6);
            // Height 16 and Width 23.04 are 0.8 of the 20 by 28.8 cell, and the location (-40,
            // 114.4) is the cell centre: -50 + 20/2 and 100 + 28.8/2.
            Assert.Equal(6, pierwszy.TextHeight, 6);
            Assert.Equal(16, pierwszy.Height, 6);
            Assert.Equal(23.04, pierwszy.Width, 6);
            Assert.Equal(-40, pierwszy.Location.X, 6);
            Assert.Equal(114.4, pierwszy.Location.Y, 6);

            // Anulowany punkt wstawienia: tabela nie jest rysowana.
            Wpisz("");
            // With an empty answer the table is not drawn, so model space still holds only the 4
            // frames and 4 texts from the first call.
            RysowanieWRysunku.RysujTabele(new ObservableCollection<Wiersz> { new Wiersz { Cell1 = "Lp" } });
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                Assert.Equal(8, ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(doc.Database), OpenMode.ForRead))
                    .Select(id => tr.GetObject(id, OpenMode.ForRead)).Count(o => o is Polyline || o is MText));
        }
    }
}
