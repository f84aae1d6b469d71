/*
 * Reads block references from the active drawing into a DaneDoZestawieniaBlokow in one of three
 * ways: the objects already selected when the command starts, every block reference in model
 * space, or a selection prompted on screen. Each way opens a transaction, collects the IDs of
 * block references and passes each one to WyciagnijDaneZBloku. That method builds a DaneBloku
 * holding the block name and a list of Atrybut entries, which are attributes or dynamic properties
 * tagged with column IDs from lstID, followed by the insertion X and Y. The preselection and
 * on-screen ways fill the FRAGMENT list, while the model space way fills the CALYRYSUNEK list and
 * then calls UstawListeBlokowBezPowtorzen. Each entry point clears its target list before filling
 * it.
 */
using System;
using System.Collections.Generic;
using Gssoft.Gscad;
using Gssoft.Gscad.ApplicationServices;
using Gssoft.Gscad.EditorInput;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.Runtime;
using Gssoft.Gscad.ApplicationServices.Core;

namespace CAD_ZestawienieBlokow.Dane
{
    public static class ZapytaniaDoRysunku
    {
        /// <summary>
        /// Column IDs handed out to attributes in the order they are read. It has 42 entries, 21
        /// letters without a suffix and the same 21 with "1"; the attributes past the 42nd go on
        /// with the next suffix, "A2", "B2" and so on.
        /// </summary>
        static List<string> lstID = new List<string>()
        {
            "A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","R","S","T","U","W",
            "A1","B1","C1","D1","E1","F1","G1","H1","I1","J1","K1","L1","M1","N1","O1","P1","R1","S1","T1","U1","W1"
        };

        /// <summary>
        /// Works only if objects were already selected when the command ran. With no preselection,
        /// the status is not OK and DDZB is left unchanged, keeping its previous scope and fragment
        /// list.
        /// </summary>
        public static void DajListeNazwBlokowZZaznaczeniaPrzedWywolaniemPolecenia(DaneDoZestawieniaBlokow DDZB)
        {
            Document doc = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;
            // SelectImplied returns the pickfirst set, the objects already selected when the
            // command started, and does not prompt the user.
            PromptSelectionResult selectionResult = doc.Editor.SelectImplied();
            Editor ed = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                if (selectionResult.Status == PromptStatus.OK)
                {
                    DDZB.ZakresDoZestawienia = eZakresDoZestawienia.Fragment;
                    DDZB._lstDaneWszystkichBlokow_FRAGMENT.Clear();

                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        // ObjectsOfTypeZZaznaczenia drops entities that are not block references,
                        // so only block references are opened below.
                        foreach (ObjectId id in ObjectsOfTypeZZaznaczenia(db, doc, selectionResult, Gssoft.Gscad.Runtime.RXObject.GetClass(typeof(BlockReference))))
                        {
                            // A new list is made for every block because WyciagnijDaneZBloku
                            // appends to it and stores it in the returned DaneBloku. One shared
                            // list would mix the attributes of all blocks.
                            List<Atrybut> lstAtr = new List<Atrybut>();
                            BlockReference br = (BlockReference)trans.GetObject(id, OpenMode.ForRead);
                            BlockTableRecord btr = (BlockTableRecord)trans.GetObject(br.BlockTableRecord, OpenMode.ForRead);
                            DaneBloku db_blk = WyciagnijDaneZBloku(lstID, ed, trans, id, lstAtr);
                            DDZB._lstDaneWszystkichBlokow_FRAGMENT.Add(db_blk);

                        }

                        trans.Commit();
                    }
                }
            }
            catch (Gssoft.Gscad.Runtime.Exception ex)
            {
                // Only host runtime exceptions are caught and reported on the command line. Any
                // other exception leaves the method.
                ed.WriteMessage("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads model space only, so references placed on layouts or nested inside other block
        /// definitions are not collected.
        /// </summary>
        public static void DajListeNazwBlokowZCalegoRysunku(DaneDoZestawieniaBlokow DDZB)
        {
            Document doc = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = HostApplicationServices.WorkingDatabase;
            PromptSelectionResult selectionResult = doc.Editor.SelectImplied();
            Editor ed = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                // The scope and the list are reset before the transaction opens, so a failure part
                // way through leaves a partial list with scope CalyRysunek.
                DDZB.ZakresDoZestawienia = eZakresDoZestawienia.CalyRysunek;
                DDZB._lstDaneWszystkichBlokow_CALYRYSUNEK.Clear();

                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // The iterator opens model space lazily, so it must be fully consumed while
                    // this transaction is still open.
                    foreach (ObjectId id in ObjectsOfTypeZPrzestrzeniModelu(db, trans, Gssoft.Gscad.Runtime.RXObject.GetClass(typeof(BlockReference))))
                    {
                        List<Atrybut> lstAtr = new List<Atrybut>();
                        DaneBloku db_blk = WyciagnijDaneZBloku(lstID, ed, trans, id, lstAtr);
                        DDZB._lstDaneWszystkichBlokow_CALYRYSUNEK.Add(db_blk);
                    }
                    trans.Commit();
                }
                // Runs only after the whole list is filled without error. An exception inside the
                // transaction skips it.
                DDZB.UstawListeBlokowBezPowtorzen();
            }
            catch (Gssoft.Gscad.Runtime.Exception ex)
            {
                ed.WriteMessage("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the other two entry points, this one does not set ZakresDoZestawienia. Because
        /// the fragment list is cleared before the prompt, a cancelled prompt leaves it empty.
        /// </summary>
        public static void DajListeNazwBlokowZeWskazania(DaneDoZestawieniaBlokow DDZB)
        {
            Document doc = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = Gssoft.Gscad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {

                DDZB._lstDaneWszystkichBlokow_FRAGMENT.Clear();
                // Returns null when the user cancels or the selection fails.
                SelectionSet ss = SelectObjectsOnscreen(doc, db, tr);
                if (ss != null)
                {
                    DDZB._lstDaneWszystkichBlokow_FRAGMENT.Clear();
                    foreach (SelectedObject item in ss)
                    {
                        List<Atrybut> lstAtr = new List<Atrybut>();
                        if (item != null)
                        {
                            // "as" yields null for an object that is not an Entity, and reading
                            // its Id then throws. The INSERT filter keeps the selection to block
                            // references.
                            Entity en = tr.GetObject(item.ObjectId, OpenMode.ForWrite) as Entity;
                            ObjectId id = en.Id;
                            DaneBloku db_blk = WyciagnijDaneZBloku(lstID, ed, tr, id, lstAtr);
                            DDZB._lstDaneWszystkichBlokow_FRAGMENT.Add(db_blk);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// For a dynamic block, the name comes from the dynamic block definition and the entries
        /// are its dynamic properties. Otherwise, the name comes from the referenced definition and
        /// the entries are its attribute references. In both cases the insertion point's X and Y
        /// are appended last.
        /// </summary>
        private static DaneBloku WyciagnijDaneZBloku(List<string> lstID, Editor ed, Transaction acTr, ObjectId blkId, List<Atrybut> lstAtr)
        {
            BlockReference br = (BlockReference)acTr.GetObject(blkId, OpenMode.ForRead);
            DaneBloku db = new DaneBloku();
            if (br != null && br.IsDynamicBlock)
            {
                // DynamicBlockTableRecord gives the dynamic block's own definition rather than the
                // record BlockTableRecord points to, which can be an anonymous copy.
                BlockTableRecord nestedBtr = (BlockTableRecord)acTr.GetObject(br.DynamicBlockTableRecord, OpenMode.ForRead);
                db.Nazwa = nestedBtr.Name;
                DynamicBlockReferencePropertyCollection pc = br.DynamicBlockReferencePropertyCollection;

                AttributeCollection ac = br.AttributeCollection;
                int i = 0;
                foreach (DynamicBlockReferenceProperty prop in pc)
                {
                    // Only dynamic properties are listed here, not attribute references. IDs
                    // follow read order: i=5 gives "F", and i=42 is past the table, giving
                    // lstID[42 % 21] + 42/21 = "A2". Likewise i=50 gives lstID[8] + 2 = "I2".
                    lstAtr.Add(new Atrybut { Nazwa = prop.PropertyName, Wartosc = prop.Value.ToString(), IDAtrybutu = i < lstID.Count ? lstID[i] : lstID[i % 21] + (i / 21) });
                    i++;
                }
            }
            else
            {
                BlockTableRecord btr = (BlockTableRecord)acTr.GetObject(br.BlockTableRecord, OpenMode.ForRead);
                db.Nazwa = btr.Name;

                btr.Dispose();

                AttributeCollection ac = br.AttributeCollection;
                int i = 0;
                foreach (ObjectId item in ac)
                {
                    AttributeReference ar = (AttributeReference)acTr.GetObject(item, OpenMode.ForRead);
                    // Records the tag and text of each attribute reference, with IDs handed out as
                    // in the dynamic case.
                    lstAtr.Add(new Atrybut { Nazwa = ar.Tag, Wartosc = ar.TextString, IDAtrybutu = i < lstID.Count ? lstID[i] : lstID[i % 21] + (i / 21) });
                    i++;
                }
            }
            
            //przypisanie współrzędnych insertu bloku jako atrybuty X i Y
            lstAtr.Add(new Atrybut { Nazwa = "X", Wartosc = br.Position.X.ToString(), IDAtrybutu = "X" });
            // ToString uses the current culture, so the decimal separator may be a comma. The
            // fixed IDs X and Y lie outside lstID.
            lstAtr.Add(new Atrybut { Nazwa = "Y", Wartosc = br.Position.Y.ToString(), IDAtrybutu = "Y" });

            db.LstAtrybutow = lstAtr;

            return db;
        }

        /// <summary>
        /// Prints each dynamic property to the command line: its name and unit type, its
        /// description if not empty, a read-only mark, its allowed values and its current value. A
        /// null or non-dynamic reference prints nothing.
        /// </summary>
        private static void DisplayDynBlockProperties(Editor ed, BlockReference br, string name)
        {
            if (br != null && br.IsDynamicBlock)
            {
                ed.WriteMessage("\nDynamic properties for \"{0}\"\n", name);

                foreach (DynamicBlockReferenceProperty prop in br.DynamicBlockReferencePropertyCollection)
                {
                    ed.WriteMessage("\nProperty: \"{0}\" : {1}", prop.PropertyName, prop.UnitsType);
                    if (prop.Description != "")
                    {
                        ed.WriteMessage("\n  Description: {0}", prop.Description);
                    }
                    if (prop.ReadOnly)
                    {
                        ed.WriteMessage(" (Read Only)");
                    }
                    // first stays true until a value is written. This puts the opening bracket
                    // before the first value and commas between later ones, and closes the bracket
                    // only if something was listed; for example, values 1 and 2 print as Allowed
                    // values: ["1", "2"].
                    bool first = true;
                    foreach (object value in (Array)prop.GetAllowedValues())
                    {
                        ed.WriteMessage(first ? "\n  Allowed values: [" : ", ");
                        ed.WriteMessage("\"{0}\"", value);
                        first = false;
                    }
                    if (!first)
                    {
                        ed.WriteMessage("]");
                    }
                    ed.WriteMessage("\n  Current value: \"{0}\"\n", prop.Value);
                }
            }
        }

        /// <summary>
        /// Prompts for a selection filtered by DXF start code to INSERT entities, which are block
        /// references. Any status other than OK, such as a cancel, returns null.
        /// </summary>
        public static SelectionSet SelectObjectsOnscreen(Document acDoc, Database acCurDb, Transaction acTrans)
        {
            // Ask the user to select entities 
            TypedValue[] acTypValAr = new TypedValue[1];
            acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 0);
            SelectionFilter acSelFtr = new SelectionFilter(acTypValAr);
            PromptSelectionResult selectionRes = acDoc.Editor.GetSelection(acSelFtr);

            if (selectionRes.Status == PromptStatus.OK)
                return selectionRes.Value;
            else
                return null;

        }
        /// <summary>
        /// Collects into a collection the IDs of every INSERT entity that SelectAll returns,
        /// without prompting.
        /// </summary>
        private static ObjectIdCollection DajZbiorBlokowWersja2(Editor ed)
        {
            TypedValue[] values = new TypedValue[] { new TypedValue((int)DxfCode.Start, "INSERT") };
            SelectionFilter filter = new SelectionFilter(values);
            ObjectId[] idarray = ed.SelectAll(filter).Value.GetObjectIds();
            ObjectIdCollection return_blockobjids = new ObjectIdCollection(idarray);
            return return_blockobjids;
        }
        /// <summary>
        /// Because this is an iterator, model space is opened on the first MoveNext rather than
        /// when the method is called, so tr must be open during enumeration. The class is checked
        /// through ObjectId.ObjectClass without opening each entity, and classes derived from cls
        /// also pass.
        /// </summary>
        public static IEnumerable<ObjectId> ObjectsOfTypeZPrzestrzeniModelu(Database db, Transaction tr, RXClass cls)
        {
            BlockTableRecord ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
            foreach (ObjectId id in ms)
            {
                if (id.ObjectClass.IsDerivedFrom(cls))
                {
                    yield return id;
                }
            }
        }
        /// <summary>
        /// Builds the whole list at once, unlike the model space iterator. selectionResult.Value
        /// must not be null, which the caller ensures by checking the status first.
        /// </summary>
        public static IEnumerable<ObjectId> ObjectsOfTypeZZaznaczenia(Database db, Document doc, PromptSelectionResult selectionResult, RXClass cls)
        {
            List<ObjectId> ObjIdLst = new List<ObjectId>();
            foreach (var id in selectionResult.Value.GetObjectIds())
            {
                if (id.ObjectClass.IsDerivedFrom(cls))
                {
                    ObjIdLst.Add(id);
                }
            }
            return ObjIdLst;
        }
    }

}
