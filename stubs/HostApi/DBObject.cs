// Stand-in for the CAD host's .NET API: database objects, XData and extension dictionaries,
// symbol tables and records, dictionaries. Not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum DxfCode
    {
        Start = 0, Text = 1, XTextString = 3, BlockName = 2, LayerName = 8, LinetypeName = 6, Color = 62,
        ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001, ExtendedDataControlString = 1002,
        ExtendedDataLayerName = 1003, ExtendedDataBinaryChunk = 1004, ExtendedDataHandle = 1005,
        ExtendedDataXCoordinate = 1010, ExtendedDataReal = 1040, ExtendedDataInteger16 = 1070, ExtendedDataInteger32 = 1071,
    }

    public struct TypedValue
    {
        public short TypeCode { get; }
        public object Value { get; }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        private readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public TypedValue[] AsArray() => values.ToArray();
        public IEnumerator<TypedValue> GetEnumerator() => values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => values.GetEnumerator();
        /// <summary>
        /// Frees nothing here, because the values live in a managed list, whereas the host's
        /// ResultBuffer.Dispose releases the native buffer it wraps.
        /// </summary>
        public void Dispose() { }
    }

    public abstract class DBObject : RXObject
    {
        private Database database;
        private long handle;
        private long owner;
        private long extensionDictionary;
        private bool erased;
        /// <summary>XData as (app name, values) groups in the order they were set.</summary>
        private List<TypedValue> xdata = new List<TypedValue>();

        internal void Attach(Database db, long h, ObjectId ownerId)
        {
            database = db;
            handle = h;
            owner = ownerId.IsNull ? 0 : ownerId.Handle.Value;
        }

        internal void Detach() { database = null; }

        public Database Database => database;
        public ObjectId ObjectId => database == null ? ObjectId.Null : database.Id(handle);
        public Handle Handle => new Handle(handle);
        public ObjectId OwnerId => database == null ? ObjectId.Null : database.Id(owner);
        internal long OwnerHandle { get => owner; set => owner = value; }
        public bool IsErased => erased;
        public ObjectId ExtensionDictionary => database == null ? ObjectId.Null : database.Id(extensionDictionary);

        public void CreateExtensionDictionary()
        {
            if (extensionDictionary != 0) return;
            RequireDatabase();
            extensionDictionary = database.AddObject(new DBDictionary(), ObjectId).Handle.Value;
        }

        /// <summary>
        /// Does nothing here, so an object opened for read can be changed like one opened for
        /// write. In the host, UpgradeOpen moves an object from read to write mode and throws if it
        /// is already open for write.
        /// </summary>
        public void UpgradeOpen() { }
        public void Erase() { Erase(true); }
        /// <summary>
        /// Checks only that the object is in a database, whereas the host also requires the object
        /// to be open for write and throws otherwise.
        /// </summary>
        public virtual void Erase(bool erasing)
        {
            RequireDatabase();
            erased = erasing;
        }

        public ResultBuffer XData
        {
            get => xdata.Count == 0 ? null : new ResultBuffer(xdata.ToArray());
            set
            {
                // Each application group in the buffer replaces that application's XData.
                foreach (var group in Groups(value?.AsArray() ?? new TypedValue[0]))
                {
                    string app = (string)group[0].Value;
                    if (database != null && !((RegAppTable)database.RegAppTableId.Resolve()).Has(app))
                        throw new Runtime.Exception(ErrorStatus.InvalidInput, "regapp not registered: " + app);
                    var kept = Groups(xdata.ToArray()).Where(g => (string)g[0].Value != app).SelectMany(g => g).ToList();
                    if (group.Count > 1) kept.AddRange(group);
                    xdata = kept;
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            var group = Groups(xdata.ToArray()).FirstOrDefault(g => string.Equals((string)g[0].Value, applicationName, StringComparison.OrdinalIgnoreCase));
            return group == null ? null : new ResultBuffer(group.ToArray());
        }

        private static List<List<TypedValue>> Groups(TypedValue[] values)
        {
            var groups = new List<List<TypedValue>>();
            foreach (var tv in values)
            {
                if (tv.TypeCode == (int)DxfCode.ExtendedDataRegAppName) groups.Add(new List<TypedValue> { tv });
                else if (groups.Count > 0) groups[groups.Count - 1].Add(tv);
            }
            return groups;
        }

        internal void RequireDatabase()
        {
            if (database == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "object is not in a database");
        }

        /// <summary>A copy of this object that is not in any database.</summary>
        public virtual object Clone()
        {
            var copy = (DBObject)Activator.CreateInstance(GetType(), true);
            copy.database = database;
            copy.Load(DrawingFile.Save(this));
            copy.database = null;
            copy.handle = 0;
            copy.owner = 0;
            copy.extensionDictionary = 0;
            return copy;
        }

        /// <summary>Writes this object's state; subclasses add their own fields.</summary>
        internal virtual void Save(XElement e)
        {
            e.SetAttributeValue("handle", handle.ToString("X"));
            if (owner != 0) e.SetAttributeValue("owner", owner.ToString("X"));
            if (extensionDictionary != 0) e.SetAttributeValue("xdict", extensionDictionary.ToString("X"));
            if (erased) e.SetAttributeValue("erased", "true");
            foreach (var tv in xdata) e.Add(DrawingFile.SaveTypedValue("XData", tv));
        }

        /// <summary>Reads back everything Save wrote, replacing the current state.</summary>
        internal virtual void Load(XElement e)
        {
            handle = DrawingFile.Hex(e, "handle");
            owner = DrawingFile.Hex(e, "owner");
            extensionDictionary = DrawingFile.Hex(e, "xdict");
            erased = (string)e.Attribute("erased") == "true";
            xdata = e.Elements("XData").Select(DrawingFile.LoadTypedValue).ToList();
        }

        internal void LoadInto(Database db, XElement e)
        {
            database = db;
            Load(e);
        }
    }

    public struct DBDictionaryEntry
    {
        public string Key { get; }
        public ObjectId Value { get; }
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
    }

    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private List<KeyValuePair<string, long>> entries = new List<KeyValuePair<string, long>>();

        private IEnumerable<KeyValuePair<string, long>> Live =>
            entries.Where(p => Database?.Find(p.Value) != null && !Database.Find(p.Value).IsErased);

        public bool Contains(string key) => Live.Any(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));

        public ObjectId GetAt(string key)
        {
            foreach (var p in Live)
                if (string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)) return Database.Id(p.Value);
            throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
        }

        public ObjectId SetAt(string key, DBObject newValue)
        {
            RequireDatabase();
            ObjectId id = newValue.Database == null ? Database.AddObject(newValue, ObjectId) : newValue.ObjectId;
            newValue.OwnerHandle = Handle.Value;
            // An object that the key held before is erased (it is replaced).
            foreach (var old in Live.Where(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase) && p.Value != id.Handle.Value).ToList()) Database.Find(old.Value).Erase();
            entries.RemoveAll(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));
            entries.Add(new KeyValuePair<string, long>(key, id.Handle.Value));
            return id;
        }

        public ObjectId Remove(string key)
        {
            ObjectId id = GetAt(key);
            entries.RemoveAll(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase));
            return id;
        }


        public IEnumerator<DBDictionaryEntry> GetEnumerator() =>
            Live.Select(p => new DBDictionaryEntry(p.Key, Database.Id(p.Value))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void Save(XElement e)
        {
            base.Save(e);
            foreach (var p in entries) e.Add(new XElement("Entry", new XAttribute("key", p.Key), new XAttribute("id", p.Value.ToString("X"))));
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            entries = e.Elements("Entry").Select(x => new KeyValuePair<string, long>((string)x.Attribute("key"), DrawingFile.Hex(x, "id"))).ToList();
        }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; } = string.Empty;
        internal override void Save(XElement e) { base.Save(e); e.SetAttributeValue("name", Name); }
        internal override void Load(XElement e) { base.Load(e); Name = (string)e.Attribute("name") ?? string.Empty; }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        private List<long> records = new List<long>();

        private IEnumerable<SymbolTableRecord> Live =>
            records.Select(h => Database?.Find(h) as SymbolTableRecord).Where(r => r != null && !r.IsErased);

        public bool Has(string key) => Live.Any(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));
        public bool Has(ObjectId id) => Live.Any(r => r.ObjectId == id);

        public ObjectId this[string key]
        {
            get
            {
                var record = Live.FirstOrDefault(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));
                if (record == null) throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
                return record.ObjectId;
            }
        }

        public ObjectId Add(SymbolTableRecord value)
        {
            RequireDatabase();
            if (Has(value.Name)) throw new Runtime.Exception(ErrorStatus.DuplicateKey, value.Name);
            ObjectId id = Database.AddObject(value, ObjectId);
            records.Add(id.Handle.Value);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Live.Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("records", string.Join(" ", records.Select(h => h.ToString("X"))));
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            records = DrawingFile.HexList((string)e.Attribute("records"));
        }
    }

    public class BlockTable : SymbolTable { }
    public class LayerTable : SymbolTable { }
    public class LinetypeTable : SymbolTable { }
    public class RegAppTable : SymbolTable { }
    public class RegAppTableRecord : SymbolTableRecord { }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("color", Color.Save());
        }
        internal override void Load(XElement e)
        {
            base.Load(e);
            Color = Colors.Color.Load((string)e.Attribute("color"));
        }
    }

    public class LinetypeTableRecord : SymbolTableRecord { }

    /// <summary>
    /// Has no Save or Load of its own, so CenterPoint, Width and Height are never written. A Clone
    /// therefore gets their defaults, and an aborted transaction does not put back their earlier
    /// values, whereas the host stores and undoes a view record's centre and size with the record.
    /// </summary>
    public class ViewTableRecord : SymbolTableRecord
    {
        public Geometry.Point2d CenterPoint { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        private List<long> entities = new List<long>();
        private long layout;

        public Geometry.Point3d Origin { get; set; }
        public bool IsLayout => layout != 0;
        public ObjectId LayoutId { get => Database == null ? ObjectId.Null : Database.Id(layout); set => layout = value.IsNull ? 0 : value.Handle.Value; }

        internal IEnumerable<Entity> Entities =>
            entities.Select(h => Database?.Find(h) as Entity).Where(en => en != null && !en.IsErased);

        public ObjectId AppendEntity(Entity entity)
        {
            RequireDatabase();
            ObjectId id = entity.Database == null ? Database.AddObject(entity, ObjectId) : entity.ObjectId;
            entity.OwnerHandle = Handle.Value;
            entities.Add(id.Handle.Value);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Entities.Select(en => en.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("origin", DrawingFile.Format(Origin));
            if (layout != 0) e.SetAttributeValue("layout", layout.ToString("X"));
            e.SetAttributeValue("entities", string.Join(" ", entities.Select(h => h.ToString("X"))));
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            Origin = DrawingFile.Point((string)e.Attribute("origin"));
            layout = DrawingFile.Hex(e, "layout");
            entities = DrawingFile.HexList((string)e.Attribute("entities"));
        }
    }

    public static class SymbolUtilityServices
    {
        public static bool IsBlockModelSpaceName(string name) => string.Equals(name, BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase);
        public static bool IsBlockPaperSpaceName(string name) => name != null && name.StartsWith(BlockTableRecord.PaperSpace, StringComparison.OrdinalIgnoreCase);
        public static ObjectId GetBlockModelSpaceId(Database db) => db.Id(db.ModelSpaceHandle);
    }
}
