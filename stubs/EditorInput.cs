// Zastępnik (stand-in) API programu CAD, przestrzeń Gssoft.Gscad.EditorInput. To nie jest program
// CAD: linią poleceń jest konsola. Komunikaty idą na standardowe wyjście, a odpowiedzi na pytania
// (wybór obiektów, punkt) są czytane ze standardowego wejścia tak, jak wpisuje się je w programie CAD.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gssoft.Gscad.ApplicationServices;
using Gssoft.Gscad.DatabaseServices;
using Gssoft.Gscad.Geometry;
using Gssoft.Gscad.Runtime;

namespace Gssoft.Gscad.EditorInput
{
    public enum PromptStatus { OK, Cancel, Error }

    public sealed class SelectedObject
    {
        internal SelectedObject(ObjectId objectId)
        {
            ObjectId = objectId;
        }

        public ObjectId ObjectId { get; }
    }

    public sealed class SelectionSet : IEnumerable<SelectedObject>
    {
        private readonly List<ObjectId> ids;

        internal SelectionSet(IEnumerable<ObjectId> ids)
        {
            this.ids = ids.ToList();
        }

        public ObjectId[] GetObjectIds()
        {
            return ids.ToArray();
        }

        public IEnumerator<SelectedObject> GetEnumerator()
        {
            return ids.Select(id => new SelectedObject(id)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class SelectionFilter
    {
        internal readonly TypedValue[] Warunki;

        public SelectionFilter(TypedValue[] value)
        {
            Warunki = value;
        }

        /// <summary>
        /// DxfCode.Start porównuje nazwę typu DXF z listą nazw po przecinku, bez wielkości liter.
        /// </summary>
        internal bool Spelnia(Entity encja)
        {
            return Warunki.Where(w => w.TypeCode == (int)DxfCode.Start)
                .All(w => w.Value.ToString().Split(',').Any(n => string.Equals(n.Trim(), encja.NazwaDxf, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public sealed class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public sealed class PromptPointOptions
    {
        public PromptPointOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    public sealed class PromptPointResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }
        public Point3d Value { get; }
    }

    public sealed class Editor
    {
        private readonly Document dokument;
        private ObjectId[] zbiorWstepny = new ObjectId[0];

        internal Editor(Document dokument)
        {
            this.dokument = dokument;
        }

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        /// <summary>
        /// Ustawia zbiór obiektów zaznaczonych przed wywołaniem polecenia (pick-first).
        /// </summary>
        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            zbiorWstepny = selectedObjects.ToArray();
        }

        public PromptSelectionResult SelectImplied()
        {
            if (zbiorWstepny.Length == 0)
                return new PromptSelectionResult(PromptStatus.Error, null);
            return new PromptSelectionResult(PromptStatus.OK, new SelectionSet(zbiorWstepny));
        }

        /// <summary>
        /// Czyta wybór z linii: "ALL" albo uchwyty obiektów oddzielone spacjami lub przecinkami.
        /// Pusta linia anuluje; obiekty spoza obszaru modelu i niespełniające filtra są pomijane.
        /// </summary>
        public PromptSelectionResult GetSelection(SelectionFilter filter)
        {
            string linia = Zapytaj("\nSelect objects: ");
            if (string.IsNullOrWhiteSpace(linia))
                return new PromptSelectionResult(PromptStatus.Cancel, null);
            List<Entity> encje = dokument.Database.EncjeModelu().ToList();
            if (!linia.Trim().Equals("ALL", StringComparison.OrdinalIgnoreCase))
            {
                encje = linia.Split(new[] { ' ', ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(u => dokument.Database.DajObiekt(u) as Entity)
                    .Where(e => e != null && encje.Contains(e)).Distinct().ToList();
            }
            return Wynik(encje, filter);
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            return Wynik(dokument.Database.EncjeModelu(), filter);
        }

        /// <summary>
        /// Czyta punkt "x,y" albo "x,y,z" (kropka dziesiętna) w układzie współrzędnych użytkownika.
        /// Pusta linia anuluje, niepoprawny punkt powtarza pytanie.
        /// </summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string linia = Zapytaj(options.Message);
                if (string.IsNullOrWhiteSpace(linia))
                    return new PromptPointResult(PromptStatus.Cancel, new Point3d());
                double[] xyz = new double[3];
                string[] czesci = linia.Split(',');
                bool poprawny = czesci.Length >= 2 && czesci.Length <= 3;
                for (int i = 0; poprawny && i < czesci.Length; i++)
                    poprawny = double.TryParse(czesci[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i]);
                if (poprawny)
                    return new PromptPointResult(PromptStatus.OK, new Point3d(xyz[0], xyz[1], xyz[2]));
                WriteMessage("\nInvalid point.");
            }
        }

        public void WriteMessage(string message, params object[] parameter)
        {
            Console.Write(parameter.Length == 0 ? message : string.Format(message, parameter));
        }

        /// <summary>
        /// Konsola nie ma widoku do regeneracji: obiekty są w bazie od zatwierdzenia transakcji.
        /// </summary>
        public void Regen() { }

        private string Zapytaj(string pytanie)
        {
            WriteMessage(pytanie);
            return Console.ReadLine();
        }

        private static PromptSelectionResult Wynik(IEnumerable<Entity> encje, SelectionFilter filtr)
        {
            List<ObjectId> ids = encje.Where(filtr.Spelnia).Select(e => e.Id).ToList();
            if (ids.Count == 0)
                return new PromptSelectionResult(PromptStatus.Error, null);
            return new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }
    }
}
