// Zastępnik (stand-in) API programu CAD, przestrzeń Gssoft.Gscad.DatabaseServices. To nie jest
// program CAD: baza rysunku trzyma obiekty w pamięci pod ich ObjectId, z tablicami bloków i warstw
// oraz transakcjami, w zakresie używanym przez wtyczkę, przykład i testy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gssoft.Gscad.Colors;
using Gssoft.Gscad.Geometry;
using Gssoft.Gscad.GraphicsInterface;
using Gssoft.Gscad.Runtime;
using Exception = Gssoft.Gscad.Runtime.Exception;

namespace Gssoft.Gscad.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public enum DxfCode { Start = 0 }

    public enum AttachmentPoint { MiddleCenter = 5 }

    public struct ObjectId
    {
        private readonly long uchwyt;

        internal ObjectId(Database database, long uchwyt)
        {
            Database = database;
            this.uchwyt = uchwyt;
        }

        public static ObjectId Null => new ObjectId();

        public Database Database { get; }

        public bool IsNull => Database == null;

        /// <summary>
        /// Uchwyt szesnastkowo, tak jak wpisuje się go w linii poleceń.
        /// </summary>
        public string Handle => uchwyt.ToString("X");

        internal long Uchwyt => uchwyt;

        public RXClass ObjectClass => RXObject.GetClass(Database.DajObiekt(this).GetType());
    }

    public sealed class ObjectIdCollection : System.Collections.ObjectModel.Collection<ObjectId>
    {
        public ObjectIdCollection(ObjectId[] ids) : base(ids.ToList()) { }
    }

    public abstract class DBObject : Drawable
    {
        public Database Database { get; internal set; }

        internal ObjectId OwnerId { get; set; }

        /// <summary>
        /// Nowy obiekt jest otwarty do zapisu; obiekt z bazy tak, jak go otwarto w transakcji.
        /// </summary>
        internal bool OtwartyDoZapisu { get; set; } = true;

        public void UpgradeOpen()
        {
            OtwartyDoZapisu = true;
        }

        internal void SprawdzZapis()
        {
            if (!OtwartyDoZapisu)
                throw new Exception("eNotOpenForWrite");
        }

        /// <summary>
        /// Obiekty, które coś zawierają (tablice, rekordy bloków, wstawienia z atrybutami),
        /// zapominają tu usunięty element.
        /// </summary>
        internal virtual void UsunElement(ObjectId id) { }
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public Color Color { get; set; }

        /// <summary>
        /// Nazwa typu w sensie DXF, po której filtruje wybór (DxfCode.Start).
        /// </summary>
        internal abstract string NazwaDxf { get; }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject
    {
        private readonly Dictionary<string, ObjectId> rekordy = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public ObjectId this[string key]
        {
            get
            {
                if (!rekordy.TryGetValue(key, out ObjectId id))
                    throw new Exception("eKeyNotFound");
                return id;
            }
        }

        public bool Has(string key)
        {
            return rekordy.ContainsKey(key);
        }

        public ObjectId Add(SymbolTableRecord value)
        {
            SprawdzZapis();
            if (Has(value.Name))
                throw new Exception("eDuplicateRecordName");
            ObjectId id = Database.Dodaj(value, Id);
            rekordy.Add(value.Name, id);
            return id;
        }

        internal override void UsunElement(ObjectId id)
        {
            foreach (string nazwa in rekordy.Where(r => r.Value.Equals(id)).Select(r => r.Key).ToList())
                rekordy.Remove(nazwa);
        }
    }

    public sealed class BlockTable : SymbolTable { }

    public sealed class LayerTable : SymbolTable { }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; }
    }

    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        private readonly List<ObjectId> encje = new List<ObjectId>();

        public bool IsDynamicBlock { get; set; }

        public ObjectId AppendEntity(Entity entity)
        {
            SprawdzZapis();
            ObjectId id = Database.Dodaj(entity, Id);
            encje.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return encje.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override void UsunElement(ObjectId id)
        {
            encje.Remove(id);
        }
    }

    public sealed class BlockReference : Entity
    {
        private ObjectId rekordDynamiczny;

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
            DynamicBlockReferencePropertyCollection = new DynamicBlockReferencePropertyCollection();
        }

        public Point3d Position { get; }

        public ObjectId BlockTableRecord { get; }

        /// <summary>
        /// Definicja bloku dynamicznego. Wstawienie ze zmienionymi właściwościami wskazuje w
        /// BlockTableRecord rekord anonimowy (*U..), a tu definicję, z której powstało.
        /// </summary>
        public ObjectId DynamicBlockTableRecord
        {
            get { return rekordDynamiczny.IsNull ? BlockTableRecord : rekordDynamiczny; }
            set { rekordDynamiczny = value; }
        }

        public bool IsDynamicBlock => ((BlockTableRecord)Database.DajObiekt(DynamicBlockTableRecord)).IsDynamicBlock;

        public AttributeCollection AttributeCollection { get; }

        public DynamicBlockReferencePropertyCollection DynamicBlockReferencePropertyCollection { get; }

        internal override string NazwaDxf => "INSERT";

        internal override void UsunElement(ObjectId id)
        {
            AttributeCollection.Usun(id);
        }
    }

    public sealed class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference wstawienie;
        private readonly List<ObjectId> atrybuty = new List<ObjectId>();

        internal AttributeCollection(BlockReference wstawienie)
        {
            this.wstawienie = wstawienie;
        }

        public ObjectId AppendAttribute(AttributeReference attributeToAdd)
        {
            wstawienie.SprawdzZapis();
            ObjectId id = wstawienie.Database.Dodaj(attributeToAdd, wstawienie.Id);
            atrybuty.Add(id);
            return id;
        }

        internal void Usun(ObjectId id)
        {
            atrybuty.Remove(id);
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return atrybuty.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class AttributeReference : Entity
    {
        public string Tag { get; set; }
        public string TextString { get; set; }

        internal override string NazwaDxf => "ATTRIB";
    }

    public enum DynamicBlockReferencePropertyUnitsType { NoUnits, Angular, Distance, Area }

    public sealed class DynamicBlockReferenceProperty
    {
        private readonly object[] dozwoloneWartosci;

        public DynamicBlockReferenceProperty(string propertyName, object value, params object[] allowedValues)
        {
            PropertyName = propertyName;
            Value = value;
            dozwoloneWartosci = allowedValues;
        }

        public string PropertyName { get; }
        public object Value { get; set; }
        public DynamicBlockReferencePropertyUnitsType UnitsType { get; set; }
        public string Description { get; set; } = "";
        public bool ReadOnly { get; set; }

        public object[] GetAllowedValues()
        {
            return (object[])dozwoloneWartosci.Clone();
        }
    }

    public sealed class DynamicBlockReferencePropertyCollection : IEnumerable<DynamicBlockReferenceProperty>
    {
        private readonly List<DynamicBlockReferenceProperty> wlasciwosci = new List<DynamicBlockReferenceProperty>();

        /// <summary>
        /// Tylko w zastępniku: program CAD bierze właściwości z definicji bloku dynamicznego.
        /// </summary>
        public void Add(DynamicBlockReferenceProperty property)
        {
            wlasciwosci.Add(property);
        }

        public IEnumerator<DynamicBlockReferenceProperty> GetEnumerator()
        {
            return wlasciwosci.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Polilinia z odcinków prostych (łuki i szerokości nie są przechowywane).
    /// </summary>
    public sealed class Polyline : Entity
    {
        private readonly List<Point2d> wierzcholki = new List<Point2d>();

        public int NumberOfVertices => wierzcholki.Count;

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            wierzcholki.Insert(index, pt);
        }

        public Point2d GetPoint2dAt(int index)
        {
            return wierzcholki[index];
        }

        internal override string NazwaDxf => "LWPOLYLINE";
    }

    public sealed class MText : Entity
    {
        public double TextHeight { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public AttachmentPoint Attachment { get; set; }
        public double Rotation { get; set; }
        public Point3d Location { get; set; }
        public string Contents { get; set; }

        internal override string NazwaDxf => "MTEXT";
    }

    /// <summary>
    /// Baza rysunku: obiekty pod kolejnymi uchwytami, tablica bloków z obszarem modelu i tablica
    /// warstw z warstwą "0".
    /// </summary>
    public sealed class Database
    {
        private readonly Dictionary<long, DBObject> obiekty = new Dictionary<long, DBObject>();
        private long ostatniUchwyt;

        public Database()
        {
            TransactionManager = new TransactionManager(this);
            BlockTable bt = new BlockTable();
            BlockTableId = Dodaj(bt, ObjectId.Null);
            LayerTable lt = new LayerTable();
            LayerTableId = Dodaj(lt, ObjectId.Null);
            bt.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            lt.Add(new LayerTableRecord { Name = "0", Color = Color.FromColorIndex(ColorMethod.ByAci, 7) });
        }

        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public string Filename { get; set; } = "";
        public TransactionManager TransactionManager { get; }

        internal ObjectId Dodaj(DBObject obiekt, ObjectId wlasciciel)
        {
            if (obiekt.Database != null)
                throw new Exception("eAlreadyInDb");
            ObjectId id = new ObjectId(this, ++ostatniUchwyt);
            obiekt.Id = id;
            obiekt.Database = this;
            obiekt.OwnerId = wlasciciel;
            obiekty.Add(id.Uchwyt, obiekt);
            return id;
        }

        internal DBObject DajObiekt(ObjectId id)
        {
            if (id.IsNull)
                throw new Exception("eNullObjectId");
            if (id.Database != this || !obiekty.TryGetValue(id.Uchwyt, out DBObject obiekt))
                throw new Exception("eWasErased");
            return obiekt;
        }

        /// <summary>
        /// Obiekt o uchwycie wpisanym szesnastkowo, albo null, gdy takiego nie ma.
        /// </summary>
        internal DBObject DajObiekt(string uchwyt)
        {
            if (long.TryParse(uchwyt, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long u) && obiekty.TryGetValue(u, out DBObject obiekt))
                return obiekt;
            return null;
        }

        internal void Usun(DBObject obiekt)
        {
            obiekty.Remove(obiekt.Id.Uchwyt);
            if (!obiekt.OwnerId.IsNull && obiekty.TryGetValue(obiekt.OwnerId.Uchwyt, out DBObject wlasciciel))
                wlasciciel.UsunElement(obiekt.Id);
        }

        /// <summary>
        /// Encje obszaru modelu w kolejności dodania.
        /// </summary>
        internal IEnumerable<Entity> EncjeModelu()
        {
            BlockTable bt = (BlockTable)DajObiekt(BlockTableId);
            return ((BlockTableRecord)DajObiekt(bt[BlockTableRecord.ModelSpace])).Select(id => (Entity)DajObiekt(id));
        }
    }

    public sealed class TransactionManager
    {
        private readonly Database baza;

        internal TransactionManager(Database baza)
        {
            this.baza = baza;
        }

        public Transaction StartTransaction()
        {
            return new Transaction(baza);
        }
    }

    /// <summary>
    /// Transakcja zakończona bez Commit wycofuje obiekty, które w niej dodano.
    /// </summary>
    public sealed class Transaction : IDisposable
    {
        private readonly Database baza;
        private readonly HashSet<DBObject> otwarte = new HashSet<DBObject>();
        private readonly List<DBObject> nowe = new List<DBObject>();
        private bool zatwierdzona;

        internal Transaction(Database baza)
        {
            this.baza = baza;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obiekt = baza.DajObiekt(id);
            // Ponowne otwarcie do odczytu w tej samej transakcji nie odbiera prawa zapisu.
            if (otwarte.Add(obiekt))
                obiekt.OtwartyDoZapisu = mode == OpenMode.ForWrite;
            else if (mode == OpenMode.ForWrite)
                obiekt.OtwartyDoZapisu = true;
            return obiekt;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
                nowe.Add(obj);
            else
                nowe.Remove(obj);
        }

        public void Commit()
        {
            zatwierdzona = true;
        }

        public void Dispose()
        {
            // Only objects registered through AddNewlyCreatedDBObject are taken out here. Changes
            // to objects that were already in the database stay, and every object keeps the open
            // mode GetObject gave it. The library's abort instead undoes every change made in the
            // transaction and closes the objects it opened.
            if (!zatwierdzona)
            {
                foreach (DBObject obiekt in nowe)
                    baza.Usun(obiekt);
            }
            nowe.Clear();
        }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase => ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument?.Database;
    }

    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db)
        {
            return ((BlockTable)db.DajObiekt(db.BlockTableId))[BlockTableRecord.ModelSpace];
        }
    }
}
