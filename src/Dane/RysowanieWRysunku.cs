/*
 * Draws a table of text cells into model space of the active drawing. RysujTabele creates two
 * layers, asks for an insertion point, and fixes one width per column (17 columns) from the
 * longest estimated text in that column. It then walks the rows and places each one a row height
 * further down the current UCS X direction. For every non-null cell it draws a closed polyline
 * frame and a centred MText. All sizes are multiplied by DIMSCALE, colours are read from a
 * per-profile registry key, and each polyline and each text is committed in its own transaction.
 */
using Gssoft.Gscad.ApplicationServices;
using Application = Gssoft.Gscad.ApplicationServices.Core.Application;

using Gssoft.Gscad.Colors;

using Gssoft.Gscad.DatabaseServices;

using Gssoft.Gscad.EditorInput;

using Gssoft.Gscad.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace CAD_ZestawienieBlokow.Dane
{
    public class RysowanieWRysunku
    {

        /// <summary>
        /// Sets DIMZIN to 0 for the session; that is its only change, since the other values it
        /// reads stay in locals.
        /// </summary>
        public static void ustaw()
        {

            var poprzedniDimZin = Convert.ToInt32(Application.GetSystemVariable("DIMZIN"));

            Application.SetSystemVariable("DIMZIN", 0);

            var global_scale_factor = Convert.ToInt32(Application.GetSystemVariable("DIMSCALE"));
        }

        /// <summary>
        /// Adds the layer with the given ACI colour only when the layer table lacks that name, so
        /// an existing layer keeps its current colour. The transaction is committed in both cases.
        /// </summary>
        public static void CreateAndAssignALayer(string sLayerName, short kolor)
        {

            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                if (lt.Has(sLayerName) == false)
                {
                    LayerTableRecord ltr = new LayerTableRecord();
                    ltr.Color = Color.FromColorIndex(Gssoft.Gscad.Colors.ColorMethod.ByAci, kolor);
                    ltr.Name = sLayerName;
                    // The table was opened ForRead, so it must be upgraded to write before a
                    // record can be added to it.
                    lt.UpgradeOpen();
                    lt.Add(ltr);
                    // Registering the new record with the transaction makes the commit below store
                    // it in the database.
                    tr.AddNewlyCreatedDBObject(ltr, true);


                }
                tr.Commit();
            }

        }


        /// <summary>
        /// Draws one table row per list element, in list order. Column widths are the same for the
        /// whole table, so a long text in any row widens that column in every row. The layers are
        /// created before the prompt, so they exist even when the user cancels.
        /// </summary>
        public static void RysujTabele(ObservableCollection<CAD_ZestawienieBlokow.Wynik.Wiersz> lstWyniki
            )
        {
            // Every size is multiplied by DIMSCALE so the table follows the dimension scale; with
            // DIMSCALE 50 a row is 500 units high and the text is 150.
            var skalaWymiarowa = Convert.ToDouble(Application.GetSystemVariable("DIMSCALE"));

            CreateAndAssignALayer("WykazaBlokow-Linie", 3);
            CreateAndAssignALayer("WykazaBlokow-Teksty", 3);

            // The insertion point is requested before any geometry is computed. Everything is
            // placed relative to it; a cancelled prompt draws nothing.
            Point3d? pktStart = GetPointFromUser();
            if (pktStart == null)
            {
                return;
            }
            Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;

            // The picked point comes back in UCS coordinates, while entities are stored in WCS, so
            // it is transformed first. Only its X and Y are used below, so any elevation is
            // dropped.
            Point3d pktStartWCS = pktStart.Value.TransformBy(editor.CurrentUserCoordinateSystem);

            // kat is the UCS X direction measured in WCS. Rows run along kat, and kat − π/2 points
            // down the table.
            double kat = GetAngleOfUCS();

            // The list holds 17 unscaled widths, where index 0 is Cell1 and index 16 is Cell17;
            // fewer entries would make the indexing below throw.
            List<double> lst_bMax = Daj_lstBmax(lstWyniki);

            var w1 = lst_bMax[0] * skalaWymiarowa;
            var w2 = lst_bMax[1] * skalaWymiarowa;
            var w3 = lst_bMax[2] * skalaWymiarowa;
            var w4 = lst_bMax[3] * skalaWymiarowa;
            var w5 = lst_bMax[4] * skalaWymiarowa;
            var w6 = lst_bMax[5] * skalaWymiarowa;
            var w7 = lst_bMax[6] * skalaWymiarowa;
            var w8 = lst_bMax[7] * skalaWymiarowa;
            var w9 = lst_bMax[8] * skalaWymiarowa;
            var w10 = lst_bMax[9] * skalaWymiarowa;
            var w11 = lst_bMax[10] * skalaWymiarowa;
            var w12 = lst_bMax[11] * skalaWymiarowa;
            var w13 = lst_bMax[12] * skalaWymiarowa;
            var w14 = lst_bMax[13] * skalaWymiarowa;
            var w15 = lst_bMax[14] * skalaWymiarowa;
            var w16 = lst_bMax[15] * skalaWymiarowa;
            var w17 = lst_bMax[16] * skalaWymiarowa;

            // Row height 10 and text height 3 are in unscaled units; at DIMSCALE 1 each frame is
            // 10 high with 3-high text.
            double hWiersza = 10 * skalaWymiarowa; //10 mm
            double hRamki = 3 * skalaWymiarowa;

            double odstep = 0;
            int wierszNr = 0;

            foreach (CAD_ZestawienieBlokow.Wynik.Wiersz el in lstWyniki)
            {

                // Resetting the offset makes every row start at the first column.
                odstep = 0;
                // Row n starts n row heights from the picked point in the downward direction; with
                // kat 0, point (0,0) and row height 10, row 2 starts at (0,−20).
                Point2d pStart = PolarPoint(new Point2d(pktStartWCS.X, pktStartWCS.Y), kat - (Math.PI / 2), wierszNr * hWiersza);
                if (el.Cell1 != null)
                {

                    RysujRamkeZTekstem(el.Cell1, PolarPoint(pStart, kat, odstep), kat, w1, hWiersza, hRamki);

                }
                // The offset grows by the width of the column before each cell, drawn or not, so
                // each column starts at the sum of the earlier widths. For example, with widths 30
                // and 40, cell 3 starts 70 along the row even when cell 2 is null.
                odstep += w1;
                if (el.Cell2 != null)
                {
                    RysujRamkeZTekstem(el.Cell2, PolarPoint(pStart, kat, odstep), kat, w2, hWiersza, hRamki);

                }
                odstep += w2;
                if (el.Cell3 != null)
                {

                    RysujRamkeZTekstem(el.Cell3, PolarPoint(pStart, kat, odstep), kat, w3, hWiersza, hRamki);

                }
                odstep += w3;
                if (el.Cell4 != null)
                {

                    RysujRamkeZTekstem(el.Cell4, PolarPoint(pStart, kat, odstep), kat, w4, hWiersza, hRamki);

                }
                odstep += w4;
                if (el.Cell5 != null)
                {

                    RysujRamkeZTekstem(el.Cell5, PolarPoint(pStart, kat, odstep), kat, w5, hWiersza, hRamki);

                }
                odstep += w5;
                if (el.Cell6 != null)
                {

                    RysujRamkeZTekstem(el.Cell6, PolarPoint(pStart, kat, odstep), kat, w6, hWiersza, hRamki);

                }
                odstep += w6;
                if (el.Cell7 != null)
                {

                    RysujRamkeZTekstem(el.Cell7, PolarPoint(pStart, kat, odstep), kat, w7, hWiersza, hRamki);

                }
                odstep += w7;
                if (el.Cell8 != null)
                {

                    RysujRamkeZTekstem(el.Cell8, PolarPoint(pStart, kat, odstep), kat, w8, hWiersza, hRamki);

                }
                odstep += w8;
                if (el.Cell9 != null)
                {

                    RysujRamkeZTekstem(el.Cell9, PolarPoint(pStart, kat, odstep), kat, w9, hWiersza, hRamki);

                }
                odstep += w9;
                if (el.Cell10 != null)
                {

                    RysujRamkeZTekstem(el.Cell10, PolarPoint(pStart, kat, odstep), kat, w10, hWiersza, hRamki);

                }
                odstep += w10;
                if (el.Cell11 != null)
                {

                    RysujRamkeZTekstem(el.Cell11, PolarPoint(pStart, kat, odstep), kat, w11, hWiersza, hRamki);

                }
                odstep += w11;
                if (el.Cell12 != null)
                {

                    RysujRamkeZTekstem(el.Cell12, PolarPoint(pStart, kat, odstep), kat, w12, hWiersza, hRamki);

                }
                odstep += w12;
                if (el.Cell13 != null)
                {

                    RysujRamkeZTekstem(el.Cell13, PolarPoint(pStart, kat, odstep), kat, w13, hWiersza, hRamki);

                }
                odstep += w13;
                if (el.Cell14 != null)
                {

                    RysujRamkeZTekstem(el.Cell14, PolarPoint(pStart, kat, odstep), kat, w14, hWiersza, hRamki);

                }
                odstep += w14;
                if (el.Cell15 != null)
                {

                    RysujRamkeZTekstem(el.Cell15, PolarPoint(pStart, kat, odstep), kat, w15, hWiersza, hRamki);

                }
                odstep += w15;
                if (el.Cell16 != null)
                {

                    RysujRamkeZTekstem(el.Cell16, PolarPoint(pStart, kat, odstep), kat, w16, hWiersza, hRamki);

                }
                odstep += w16;
                if (el.Cell17 != null)
                {

                    RysujRamkeZTekstem(el.Cell17, PolarPoint(pStart, kat, odstep), kat, w17, hWiersza, hRamki);
                }
                // The counter advances for every element, even one whose cells are all null, so
                // such an element leaves an empty row-high gap.
                wierszNr += 1;
            }

            // Regen redraws the display so the new entities show at once.
            Application.DocumentManager.MdiActiveDocument.Editor.Regen();

        }

        /// <summary>
        /// For each of the 17 columns, keeps the largest estimated width over that column's
        /// non-null cells. A column with no text in any row stays 0, so it takes no room and later
        /// columns shift left. An empty list yields seventeen zeros. Widths are unscaled;
        /// RysujTabele applies DIMSCALE.
        /// </summary>
        private static List<double> Daj_lstBmax(ObservableCollection<CAD_ZestawienieBlokow.Wynik.Wiersz> lstWyniki)
        {
            double w1Max = 0;
            double w2Max = 0;
            double w3Max = 0;
            double w4Max = 0;
            double w5Max = 0;
            double w6Max = 0;
            double w7Max = 0;
            double w8Max = 0;
            double w9Max = 0;
            double w10Max = 0;
            double w11Max = 0;
            double w12Max = 0;
            double w13Max = 0;
            double w14Max = 0;
            double w15Max = 0;
            double w16Max = 0;
            double w17Max = 0;

            List<double> lstBMax = new List<double>();

            foreach (CAD_ZestawienieBlokow.Wynik.Wiersz el in lstWyniki)
            {

                if (el.Cell1 != null)
                {

                    w1Max = Math.Max(w1Max, DajSzerokoscTekstu(el.Cell1));
                }
                if (el.Cell2 != null)
                {

                    w2Max = Math.Max(w2Max, DajSzerokoscTekstu(el.Cell2));
                }
                if (el.Cell3 != null)
                {

                    w3Max = Math.Max(w3Max, DajSzerokoscTekstu(el.Cell3));
                }
                if (el.Cell4 != null)
                {

                    w4Max = Math.Max(w4Max, DajSzerokoscTekstu(el.Cell4));
                }
                if (el.Cell5 != null)
                {

                    w5Max = Math.Max(w5Max, DajSzerokoscTekstu(el.Cell5));
                }
                if (el.Cell6 != null)
                {
                    w6Max = Math.Max(w6Max, DajSzerokoscTekstu(el.Cell6));
                }
                if (el.Cell7 != null)
                {
                    w7Max = Math.Max(w7Max, DajSzerokoscTekstu(el.Cell7));
                }
                if (el.Cell8 != null)
                {
                    w8Max = Math.Max(w8Max, DajSzerokoscTekstu(el.Cell8));
                }
                if (el.Cell9 != null)
                {
                    w9Max = Math.Max(w9Max, DajSzerokoscTekstu(el.Cell9));
                }
                if (el.Cell10 != null)
                {
                    w10Max = Math.Max(w10Max, DajSzerokoscTekstu(el.Cell10));
                }
                if (el.Cell11 != null)
                {
                    w11Max = Math.Max(w11Max, DajSzerokoscTekstu(el.Cell11));
                }
                if (el.Cell12 != null)
                {
                    w12Max = Math.Max(w12Max, DajSzerokoscTekstu(el.Cell12));
                }
                if (el.Cell13 != null)
                {
                    w13Max = Math.Max(w13Max, DajSzerokoscTekstu(el.Cell13));
                }
                if (el.Cell14 != null)
                {
                    w14Max = Math.Max(w14Max, DajSzerokoscTekstu(el.Cell14));
                }
                if (el.Cell15 != null)
                {
                    w15Max = Math.Max(w15Max, DajSzerokoscTekstu(el.Cell15));
                }
                if (el.Cell16 != null)
                {
                    w16Max = Math.Max(w16Max, DajSzerokoscTekstu(el.Cell16));
                }
                if (el.Cell17 != null)
                {
                    w17Max = Math.Max(w17Max, DajSzerokoscTekstu(el.Cell17));
                }

            }
            lstBMax.Add(w1Max);
            lstBMax.Add(w2Max);
            lstBMax.Add(w3Max);
            lstBMax.Add(w4Max);
            lstBMax.Add(w5Max);
            lstBMax.Add(w6Max);
            lstBMax.Add(w7Max);
            lstBMax.Add(w8Max);
            lstBMax.Add(w9Max);
            lstBMax.Add(w10Max);
            lstBMax.Add(w11Max);
            lstBMax.Add(w12Max);
            lstBMax.Add(w13Max);
            lstBMax.Add(w14Max);
            lstBMax.Add(w15Max);
            lstBMax.Add(w16Max);
            lstBMax.Add(w17Max);

            return lstBMax;
        }

        /// <summary>
        /// Reads an ACI colour number stored as a string under the current user's registry, at a
        /// path built from the active profile name (CPROFILE); pisak is the value name. A missing
        /// key, missing value or empty string gives colour 1. A stored string that is not a whole
        /// number in short's range makes short.Parse throw, and a value stored as a non-string type
        /// makes the cast throw.
        /// </summary>
        private static short GET_KOLOR(string pisak)
        {
            string KrjSMKName = (string)Application.GetSystemVariable("CPROFILE");
            string SzablonSMKReg = "Software\\AMS\\" + KrjSMKName + "\\" + "Ogolny\\Konfig\\Kolory";
            // If the registry key is missing, ?. yields null and the default colour is used. The
            // key is closed once the value is read.
            string color_index;
            using (var kluczKolorow = Gssoft.Gscad.Runtime.Registry.CurrentUser.OpenSubKey(SzablonSMKReg, false))
            {
                color_index = (string)kluczKolorow?.GetValue(pisak);
            }

            if (!string.IsNullOrEmpty(color_index))
            {
                return short.Parse(color_index);

            }
            return 1;
        }

        /// <summary>
        /// Estimates text width as 2.2 units per character plus 10 units of margin, before scaling.
        /// For example, "ABCDE" gives 5 × 2.2 + 10 = 21, and an empty string gives 10.
        /// </summary>
        private static double DajSzerokoscTekstu(string tekst)
        {
            double max = tekst.Length * 2.2 + 10;
            return max;
        }

        /// <summary>
        /// Builds the frame from point2d: p2 lies b along ang1, and p3 and p4 lie h below p2 and
        /// p1. Repeating p1 at the end closes the outline with five vertices. GET_KOLOR is called
        /// twice per cell, so the registry is read on every frame and every text.
        /// </summary>
        private static void RysujRamkeZTekstem(string tekst, Point2d point2d, double ang1, double b, double h, double hT)
        {
            List<Point2d> lstPkt = new List<Point2d>();
            Point2d p1 = new Point2d(point2d.X, point2d.Y);
            Point2d p2 = PolarPoint(p1, ang1, b);
            Point2d p3 = PolarPoint(p2, ang1 - (Math.PI / 2), h);
            Point2d p4 = PolarPoint(p1, ang1 - (Math.PI / 2), h);

            lstPkt.Add(p1);
            lstPkt.Add(p2);
            lstPkt.Add(p3);
            lstPkt.Add(p4);
            lstPkt.Add(p1);


            // The frame goes on the lines layer, and its colour comes from the registry value
            // named by the argument, or 1 when that value is absent.
            AddLightweightPolyline(lstPkt, "WykazaBlokow-Linie", GET_KOLOR("018"));

            // The text is centred on the midpoint of the diagonal p1–p3, which is the middle of
            // the frame, and turned by the frame's angle.
            AddMText(new Point2d((p1.X + p3.X) / 2, (p1.Y + p3.Y) / 2), tekst, ang1, hT, "WykazaBlokow-Teksty", GET_KOLOR("025"), h, b);


        }

        /// <summary>
        /// Returns the point reached by moving distance from basepoint in the direction angle,
        /// given in radians; for example (0,0), π/2 and 10 give about (0,10).
        /// </summary>
        public static Point2d PolarPoint(Point2d basepoint, double angle, double distance)
        {
            return new Point2d(basepoint.X + distance * Math.Cos(angle),
              basepoint.Y + distance * Math.Sin(angle));
        }
        /// <summary>
        /// Maps the UCS origin and a point 100 along the UCS X axis into WCS and returns the angle
        /// between that vector and the WCS X axis. Only the direction matters, so the length 100
        /// has no effect on the result. The −Z reference vector fixes the sense in which the angle
        /// is measured, and the result lies between 0 and 2π.
        /// </summary>
        public static double GetAngleOfUCS()
        {
            Point3d p1 = new Point3d(0, 0, 0);
            Point3d p2 = new Point3d(100, 0, 0);
            Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
            p1 = p1.TransformBy(editor.CurrentUserCoordinateSystem);
            p2 = p2.TransformBy(editor.CurrentUserCoordinateSystem);
            Vector3d v1 = p1.GetVectorTo(p2);
            return v1.GetAngleTo(Vector3d.XAxis, Vector3d.ZAxis.Negate());
        }

        /// <summary>
        /// Asks the user to pick the table's insertion point and returns it in UCS coordinates. Any
        /// status other than OK, such as pressing Esc, gives null, which RysujTabele treats as a
        /// cancel.
        /// </summary>
        public static Point3d? GetPointFromUser()
        {

            Document acDoc = Application.DocumentManager.MdiActiveDocument;

            PromptPointOptions ptOpt = new PromptPointOptions("");
            ptOpt.Message = "\nWskaż punkt wstawienia tabeli: ";
            PromptPointResult wynik = acDoc.Editor.GetPoint(ptOpt);
            Point3d? p1 = wynik.Status == PromptStatus.OK ? wynik.Value : (Point3d?)null;
            return p1;

        }




        /// <summary>
        /// Appends one polyline to model space in its own transaction, on the given layer with the
        /// given ACI colour. The layer must already exist, which RysujTabele ensures by calling
        /// CreateAndAssignALayer first.
        /// </summary>
        public static void AddLightweightPolyline(List<Point2d> lstPkt, string LayerName, short kolor)
        {



            // Get the current database and start a transaction
            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                    OpenMode.ForRead) as BlockTable;

                // Open the Block table record Model space for write
                BlockTableRecord acBlkTblRec;
                acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace],
                    OpenMode.ForWrite) as BlockTableRecord;

                // Create a polyline through the given points
                using (Polyline acPoly = new Polyline())
                {
                    foreach (var el in lstPkt)
                    {
                        // Each vertex is inserted at index 0, so the vertices end up in reverse
                        // list order. For the rectangle this only reverses the drawing direction.
                        // Zero bulge and widths give straight segments, and the outline closes
                        // through the repeated first point.
                        acPoly.AddVertexAt(0, el, 0, 0, 0);
                    }


                    // Add the new object to the block table record and the transaction
                    acPoly.Layer = LayerName;
                    acPoly.Color = Color.FromColorIndex(Gssoft.Gscad.Colors.ColorMethod.ByAci, kolor);
                    acBlkTblRec.AppendEntity(acPoly);
                    acTrans.AddNewlyCreatedDBObject(acPoly, true);
                }

                // Save the new object to the database and close the transaction
                acTrans.Commit();

            }
        }

        /// <summary>
        /// Appends one MText to model space in its own transaction. Middle-centre attachment puts
        /// the text's centre exactly at pkt, and the text is rotated by ang1 to match its frame.
        /// </summary>
        public static void AddMText(Point2d pkt, string tekst, double ang1, double ht, string LayerName, short kolor, double hR, double bR)
        {

            // Get the current database
            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;

            var locat = new Point3d(pkt.X, pkt.Y, 0);

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                // Open the Block table record Model space for write
                BlockTableRecord acBlkTblRec;
                acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as
                    BlockTableRecord;

                // Create a multiline text object
                using (MText acMText = new MText())
                {
                    acMText.TextHeight = ht;
                    // The text box is set to 80% of the frame, so longer content wraps inside it.
                    // For example, a frame 21 wide gives a text width of 16.8.
                    acMText.Height = 0.8 * hR;
                    acMText.Width = 0.8 * bR;
                    acMText.Attachment = AttachmentPoint.MiddleCenter;
                    acMText.Rotation = ang1;
                    acMText.Location = locat;
                    acMText.Contents = tekst;
                    acMText.Layer = LayerName;
                    acMText.Color = Color.FromColorIndex(Gssoft.Gscad.Colors.ColorMethod.ByAci, kolor);

                    acBlkTblRec.AppendEntity(acMText);
                    acTrans.AddNewlyCreatedDBObject(acMText, true);
                }
                // Save the new object to the database
                acTrans.Commit();
            }
        }

    }
}
