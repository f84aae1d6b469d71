/*
 * Builds small drawings through the Rysunek base class and checks how block data is read into
 * DaneDoZestawieniaBlokow. The selection made before the command becomes the fragment list and the
 * model space becomes the whole-drawing list. The chosen range decides which of the two
 * LstDaneWszystkichBlokow copies. Each test opens its drawing with Otworz before running the
 * reading steps, so the assertions depend on that order. Drawing lines take the form name;
 * insertion point; attribute pairs, and a leading '*' puts the block into the preselection, as the
 * second test shows by stripping it.
 */
using System.Collections.Generic;
using System.Linq;
using CAD_ZestawienieBlokow.Dane;
using Gssoft.Gscad.ApplicationServices;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.Geometry;
using Xunit;

namespace CAD_ZestawienieBlokow.Tests
{
    /// <summary>
    /// Odczyt bloków z rysunku tak, jak robi to ZEBLOK123, i wskazanie bloków z okna.
    /// </summary>
    public class OdczytRysunkuTests : Rysunek
    {
        /// <summary>
        /// Two of the three blocks are starred, so the fragment should hold ZAWOR at 10,20 and
        /// POMPA at 5,6, while the whole drawing holds all three.
        /// </summary>
        static readonly string[] rysunek = { "*ZAWOR; 10,20; DN=50; TYP=kulowy", "ZAWOR; 30,20; DN=80; TYP=zwrotny", "*POMPA; 5,6; MOC=1.5" };

        /// <summary>
        /// Te same kroki co ZEBLOK123, i przepisanie listy, które robi okno, gdy dostaje dane
        /// (PrzekazObiektZDanymi, setter BlockListData).
        /// </summary>
        static DaneDoZestawieniaBlokow CzytajJakZEBLOK123()
        {
            DaneDoZestawieniaBlokow DDZB = new DaneDoZestawieniaBlokow();
            // Fills LstDaneWszystkichBlokow_FRAGMENT from the pick-first selection; the count
            // check below relies on this having run first.
            ZapytaniaDoRysunku.DajListeNazwBlokowZZaznaczeniaPrzedWywolaniemPolecenia(DDZB);
            ZapytaniaDoRysunku.DajListeNazwBlokowZCalegoRysunku(DDZB);
            // A non-empty fragment switches the range to Fragment; otherwise the range keeps its
            // default, which the second test shows is CalyRysunek.
            if (DDZB.LstDaneWszystkichBlokow_FRAGMENT.Count > 0)
            {
                DDZB.ZakresDoZestawienia = eZakresDoZestawienia.Fragment;
                DDZB.PrzepiszListe_lstDaneWszystkichBlokow();
            }
            // Called again unconditionally, as the window's setter does when it receives the data,
            // so on the fragment path the list is copied twice.
            DDZB.PrzepiszListe_lstDaneWszystkichBlokow();
            return DDZB;
        }

        static string Opis(DaneBloku db)
        {
            // Renders a block as Name:ID.name=value pairs in list order, so one string compares
            // names, attribute ids and values at once; ZAWOR at 10,20 gives "ZAWOR:A.DN=50
            // B.TYP=kulowy X.X=10 Y.Y=20".
            return db.Nazwa + ":" + string.Join(" ", db.LstAtrybutow.Select(a => a.IDAtrybutu + "." + a.Nazwa + "=" + a.Wartosc));
        }

        [Fact]
        public void ZEBLOK123_czyta_zaznaczenie_jako_fragment_i_caly_obszar_modelu()
        {
            Otworz(rysunek);
            DaneDoZestawieniaBlokow DDZB = CzytajJakZEBLOK123();

            // Attribute ids run A, B in attribute order, and the insertion point closes the list
            // as X and Y; the value 1.5 comes back as unchanged text.
            Assert.Equal(new[] { "ZAWOR:A.DN=50 B.TYP=kulowy X.X=10 Y.Y=20", "POMPA:A.MOC=1.5 X.X=5 Y.Y=6" }, DDZB.LstDaneWszystkichBlokow_FRAGMENT.Select(Opis));
            Assert.Equal(new[] { "ZAWOR", "ZAWOR", "POMPA" }, DDZB.LstDaneWszystkichBlokow_CALYRYSUNEK.Select(b => b.Nazwa));
            Assert.Equal(eZakresDoZestawienia.Fragment, DDZB.ZakresDoZestawienia);
            Assert.True(DDZB.CzyPrzyciskWyboruEntycjiWidoczny);
            Assert.Equal(DDZB.LstDaneWszystkichBlokow_FRAGMENT, DDZB.LstDaneWszystkichBlokow);
            // The de-duplicated list starts with an empty-named entry, which is also the initial
            // selection, followed by each block name once.
            Assert.Equal(new[] { "", "ZAWOR", "POMPA" }, DDZB.LstDaneBlokowBezPowtorzen.Select(b => b.Nazwa));
            Assert.Equal("", DDZB.WybranyDaneBloku.Nazwa);
        }

        [Fact]
        public void Bez_zaznaczenia_zestawienie_obejmuje_caly_rysunek()
        {
            // Stripping every '*' leaves nothing preselected.
            Otworz(rysunek.Select(l => l.TrimStart('*')).ToArray());
            DaneDoZestawieniaBlokow DDZB = CzytajJakZEBLOK123();

            Assert.Empty(DDZB.LstDaneWszystkichBlokow_FRAGMENT);
            Assert.Equal(eZakresDoZestawienia.CalyRysunek, DDZB.ZakresDoZestawienia);
            Assert.False(DDZB.CzyPrzyciskWyboruEntycjiWidoczny);
            Assert.Equal(3, DDZB.LstDaneWszystkichBlokow.Count);

            // Po 42 id (A..W, A1..W1) atrybuty dostają następny przyrostek.
            Otworz("SZAFA; 0,0; " + string.Join("; ", Enumerable.Range(1, 43).Select(i => "T" + i + "=" + i)));
            DDZB = CzytajJakZEBLOK123();
            // Skip(41) starts at the 42nd attribute, T42, whose id is W1; T43 gets A2, and the X
            // and Y position entries follow.
            Assert.Equal(new[] { "W1", "A2", "X", "Y" }, DDZB.LstDaneWszystkichBlokow.Single().LstAtrybutow.Skip(41).Select(a => a.IDAtrybutu));
        }

        [Fact]
        public void Blok_dynamiczny_bierze_nazwe_z_definicji_a_wartosci_z_wlasciwosci()
        {
            Document doc = Otworz("ZAWOR; 10,20; DN=50");
            Database db = doc.Database;
            ObjectId id;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Opened for write because SymbolTable.Add checks write access and would throw
                // eNotOpenForWrite after a read-only open.
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                BlockTableRecord definicja = new BlockTableRecord { Name = "DRZWI", IsDynamicBlock = true };
                BlockTableRecord anonimowy = new BlockTableRecord { Name = "*U1" };
                bt.Add(definicja);
                bt.Add(anonimowy);
                // The reference points at the anonymous *U1 record while DynamicBlockTableRecord
                // names DRZWI; the assertion expects the name DRZWI, not *U1.
                BlockReference br = new BlockReference(new Point3d(1, 2, 0), anonimowy.Id) { DynamicBlockTableRecord = definicja.Id };
                br.DynamicBlockReferencePropertyCollection.Add(new DynamicBlockReferenceProperty("Szerokosc", 900.0));
                br.DynamicBlockReferencePropertyCollection.Add(new DynamicBlockReferenceProperty("Kierunek", "L"));
                // Appended before the attribute, because AppendAttribute registers the attribute
                // through the reference's Database, which is set only once the reference is in
                // model space.
                id = ((BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(br);
                // The OPIS attribute is absent from the expected description, which lists only the
                // two dynamic properties.
                br.AttributeCollection.AppendAttribute(new AttributeReference { Tag = "OPIS", TextString = "nie w zestawieniu" });
                tr.Commit();
            }
            // Only the DRZWI reference is preselected; the ZAWOR line has no '*', so the fragment
            // holds one block while the whole drawing holds both.
            doc.Editor.SetImpliedSelection(new[] { id });

            DaneDoZestawieniaBlokow DDZB = CzytajJakZEBLOK123();

            // The property value 900.0 is expected to print as 900.
            Assert.Equal("DRZWI:A.Szerokosc=900 B.Kierunek=L X.X=1 Y.Y=2", Opis(DDZB.LstDaneWszystkichBlokow_FRAGMENT.Single()));
            Assert.Equal(new[] { "ZAWOR", "DRZWI" }, DDZB.LstDaneWszystkichBlokow_CALYRYSUNEK.Select(b => b.Nazwa));
        }

        [Fact]
        public void Wskazanie_na_ekranie_wypelnia_fragment_a_anulowanie_go_czysci()
        {
            Document doc = Otworz(rysunek);
            // Handles of the two preselected blocks in selection order, so uchwyty[1] is POMPA's.
            List<string> uchwyty = doc.Editor.SelectImplied().Value.GetObjectIds().Select(i => i.Handle).ToList();
            DaneDoZestawieniaBlokow DDZB = CzytajJakZEBLOK123();

            // The block table's handle is typed next to POMPA's, yet only POMPA ends up in the
            // fragment, so a non-block object picked by handle is left out.
            Wpisz(uchwyty[1] + " " + doc.Database.BlockTableId.Handle);
            DDZB.PobierzDaneZeWskazania();
            Assert.Equal(new[] { "POMPA" }, DDZB.LstDaneWszystkichBlokow_FRAGMENT.Select(b => b.Nazwa));
            Assert.Equal(new[] { "", "POMPA" }, DDZB.LstDaneBlokowBezPowtorzen.Select(b => b.Nazwa));

            // ALL picks every block; the range is still Fragment, yet LstDaneWszystkichBlokow now
            // holds all three.
            Wpisz("ALL");
            DDZB.PobierzDaneZeWskazania();
            Assert.Equal(new[] { "ZAWOR", "ZAWOR", "POMPA" }, DDZB.LstDaneWszystkichBlokow.Select(b => b.Nazwa));

            // An empty answer cancels the pick: the fragment is emptied, only the blank entry
            // remains in the de-duplicated list, and the prompt text is still written to the
            // command line.
            Wpisz("");
            DDZB.PobierzDaneZeWskazania();
            Assert.Empty(DDZB.LstDaneWszystkichBlokow_FRAGMENT);
            Assert.Equal(new[] { "" }, DDZB.LstDaneBlokowBezPowtorzen.Select(b => b.Nazwa));
            Assert.Contains("Select objects: ", LiniaPolecen.ToString());
        }

        [Fact]
        public void Zmiana_zakresu_przepisuje_liste_i_pokazuje_przycisk_tylko_dla_fragmentu()
        {
            Otworz(rysunek);
            DaneDoZestawieniaBlokow DDZB = CzytajJakZEBLOK123();
            List<string> zmiany = new List<string>();
            // Records the event's first argument; the expected sequence below matches the selected
            // block name after each change.
            DDZB.DaneZmieniono += (x, y) => zmiany.Add(x);

            DDZB.ZakresDoZestawienia = eZakresDoZestawienia.CalyRysunek;
            Assert.Equal(3, DDZB.LstDaneWszystkichBlokow.Count);
            Assert.Equal(new[] { "", "ZAWOR", "POMPA" }, DDZB.LstDaneBlokowBezPowtorzen.Select(b => b.Nazwa));
            Assert.False(DDZB.CzyPrzyciskWyboruEntycjiWidoczny);

            // Picking ZAWOR and then switching the range resets the selection to the blank entry,
            // which raises the event a third time with an empty name.
            DDZB.WybranyDaneBloku = DDZB.LstDaneBlokowBezPowtorzen[1];
            DDZB.ZakresDoZestawienia = eZakresDoZestawienia.Fragment;
            // Back to Fragment, the list holds only the two preselected blocks.
            Assert.Equal(2, DDZB.LstDaneWszystkichBlokow.Count);
            Assert.True(DDZB.CzyPrzyciskWyboruEntycjiWidoczny);
            Assert.Equal("", DDZB.WybranyDaneBloku.Nazwa);
            Assert.Equal(new[] { "", "ZAWOR", "" }, zmiany);
        }
    }
}
