// Stand-in for the CAD host's .NET API: the in-memory drawing database, object ids and handles,
// and transactions (a transaction disposed without Commit puts back what it changed). Drawing
// files are the stand-in's own XML text format (DrawingFile.cs), not real DWG. Not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }
    public enum DwgVersion { Current = 0, AC1015 = 23, AC1021 = 27, AC1024 = 29, AC1027 = 31, Newest = 31 }
    public enum FileOpenMode { OpenForReadAndReadShare = 1, OpenForReadAndWriteNoShare = 2, OpenForReadAndAllShare = 3, OpenTryForReadShare = 4 }

    public struct Handle
    {
        public long Value { get; }
        public Handle(long value) { Value = value; }
        public static bool operator ==(Handle a, Handle b) => a.Value == b.Value;
        public static bool operator !=(Handle a, Handle b) => a.Value != b.Value;
        public override bool Equals(object obj) => obj is Handle h && h.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId : IComparable<ObjectId>
    {
        private readonly Database database;
        private readonly long handle;
        internal ObjectId(Database db, long h) { database = db; handle = h; }
        public static ObjectId Null => default(ObjectId);
        public bool IsNull => database == null;
        public bool IsErased => IsNull || database.Find(handle) == null || database.Find(handle).IsErased;
        public Handle Handle => new Handle(handle);
        public Database Database => database;
        public DBObject GetObject(OpenMode mode) => database.TransactionManager.GetObject(this, mode);
        internal DBObject Resolve() => IsNull ? null : database.Find(handle);
        public static bool operator ==(ObjectId a, ObjectId b) => a.database == b.database && a.handle == b.handle;
        public static bool operator !=(ObjectId a, ObjectId b) => !(a == b);
        public override bool Equals(object obj) => obj is ObjectId id && id == this;
        public override int GetHashCode() => handle.GetHashCode();
        public int CompareTo(ObjectId other) => handle.CompareTo(other.handle);
        public override string ToString() => "(" + (IsNull ? 0 : handle) + ")";
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> ids = new List<ObjectId>();
        public ObjectIdCollection() { }
        public int Count => ids.Count;
        public ObjectId this[int index] { get => ids[index]; set => ids[index] = value; }
        public int Add(ObjectId id) { ids.Add(id); return ids.Count - 1; }
        public IEnumerator<ObjectId> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ids.GetEnumerator();
    }

    public partial class Database : IDisposable
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        internal long NextHandle = 1;
        internal long BlockTableHandle, LayerTableHandle, LinetypeTableHandle, RegAppTableHandle, NamedObjectsHandle, ModelSpaceHandle, CurrentSpaceHandle;

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing) BuildDefaultDrawing();
        }

        public TransactionManager TransactionManager { get; }
        public string Filename { get; internal set; } = string.Empty;
        public ObjectId BlockTableId => Id(BlockTableHandle);
        public ObjectId LayerTableId => Id(LayerTableHandle);
        public ObjectId LinetypeTableId => Id(LinetypeTableHandle);
        public ObjectId RegAppTableId => Id(RegAppTableHandle);
        public ObjectId LayoutDictionaryId => ((DBDictionary)Find(NamedObjectsHandle)).GetAt("ACAD_LAYOUT");
        public ObjectId CurrentSpaceId => Id(CurrentSpaceHandle);

        internal ObjectId Id(long handle) => handle == 0 ? ObjectId.Null : new ObjectId(this, handle);
        internal DBObject Find(long handle) => objects.TryGetValue(handle, out var obj) ? obj : null;
        internal IEnumerable<DBObject> Objects => objects.Values;

        /// <summary>Makes an object database-resident: gives it the next handle and its owner.</summary>
        internal ObjectId AddObject(DBObject obj, ObjectId owner)
        {
            if (obj.Database != null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "object is already in a database");
            long handle = NextHandle++;
            obj.Attach(this, handle, owner);
            objects[handle] = obj;
            return obj.ObjectId;
        }

        internal void PutObject(DBObject obj, long handle)
        {
            objects[handle] = obj;
            if (handle >= NextHandle) NextHandle = handle + 1;
        }

        internal void RemoveObject(long handle) { objects.Remove(handle); }

        private void BuildDefaultDrawing()
        {
            var bt = new BlockTable();
            BlockTableHandle = AddObject(bt, ObjectId.Null).Handle.Value;
            var lt = new LayerTable();
            LayerTableHandle = AddObject(lt, ObjectId.Null).Handle.Value;
            var ltt = new LinetypeTable();
            LinetypeTableHandle = AddObject(ltt, ObjectId.Null).Handle.Value;
            var rat = new RegAppTable();
            RegAppTableHandle = AddObject(rat, ObjectId.Null).Handle.Value;
            var nod = new DBDictionary();
            NamedObjectsHandle = AddObject(nod, ObjectId.Null).Handle.Value;
            foreach (string name in new[] { "ByBlock", "ByLayer", "Continuous" })
                ltt.Add(new LinetypeTableRecord { Name = name });
            lt.Add(new LayerTableRecord { Name = "0" });
            rat.Add(new RegAppTableRecord { Name = "ACAD" });
            var layouts = new DBDictionary();
            nod.SetAt("ACAD_LAYOUT", layouts);
            ObjectId model = bt.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            ObjectId paper = bt.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            ModelSpaceHandle = CurrentSpaceHandle = model.Handle.Value;
            AddLayout(layouts, "Model", model, 0);
            AddLayout(layouts, "Layout1", paper, 1);
        }

        private static void AddLayout(DBDictionary layouts, string name, ObjectId btrId, int tabOrder)
        {
            var layout = new Layout { LayoutName = name, TabOrder = tabOrder };
            layout.BlockTableRecordId = btrId;
            ObjectId layoutId = layouts.SetAt(name, layout);
            ((BlockTableRecord)btrId.Resolve()).LayoutId = layoutId;
        }

        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            DBObject obj = Find(objHandle.Value);
            return obj == null ? ObjectId.Null : obj.ObjectId;
        }

        /// <summary>
        /// The version argument is ignored here, whereas the host saves in the requested DWG
        /// version.
        /// </summary>
        public void SaveAs(string fileName, DwgVersion version)
        {
            DrawingFile.Write(this, fileName);
            Filename = Path.GetFullPath(fileName);
        }

        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            if (!File.Exists(fileName)) throw new Runtime.Exception(ErrorStatus.FileNotFound, "file not found: " + fileName);
            DrawingFile.Read(this, fileName);
            Filename = Path.GetFullPath(fileName);
        }

        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password) =>
            ReadDwgFile(fileName, FileShare.Read, allowCPConversion, password);

        /// <summary>
        /// Frees nothing here, whereas the host's Database.Dispose releases the native drawing
        /// database.
        /// </summary>
        public void Dispose() { }

        /// <summary>The state of every object, keyed by handle, used to undo an aborted transaction.</summary>
        internal Dictionary<long, XElement> CaptureState() => objects.ToDictionary(p => p.Key, p => DrawingFile.Save(p.Value));

        internal void RestoreState(Dictionary<long, XElement> state)
        {
            foreach (long handle in objects.Keys.Where(h => !state.ContainsKey(h)).ToList())
            {
                objects[handle].Detach();
                objects.Remove(handle);
            }
            foreach (var pair in state) objects[pair.Key].Load(pair.Value);
        }
    }

    public class TransactionManager
    {
        private readonly Database database;
        internal readonly List<Transaction> Open = new List<Transaction>();
        internal TransactionManager(Database db) { database = db; }
        public Transaction StartTransaction()
        {
            var trans = new Transaction(database, this);
            Open.Add(trans);
            return trans;
        }
        public DBObject GetObject(ObjectId id, OpenMode mode) => Transaction.Open(id);
        /// <summary>
        /// Does nothing here, whereas the host queues modified objects' graphics to be redrawn.
        /// </summary>
        public void QueueForGraphicsFlush() { }
    }

    public class Transaction : IDisposable
    {
        private readonly Database database;
        private readonly TransactionManager manager;
        private readonly Dictionary<long, XElement> before;
        private bool ended;

        internal Transaction(Database db, TransactionManager tm)
        {
            database = db;
            manager = tm;
            before = db.CaptureState();
        }

        public TransactionManager TransactionManager => manager;

        internal static DBObject Open(ObjectId id)
        {
            if (id.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId);
            DBObject obj = id.Resolve();
            if (obj == null || obj.IsErased) throw new Runtime.Exception(ErrorStatus.WasErased);
            return obj;
        }

        /// <summary>
        /// The mode is ignored, so the live object comes back even for ForRead and can be changed.
        /// The host records the mode and throws when an object opened for read is modified.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) => Open(id);

        /// <summary>
        /// Does nothing here: an abort drops a new object only because the snapshot taken at the
        /// start lacks its handle. The host needs this call to hand the object to the transaction,
        /// which closes it at Commit or deletes it at Abort.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

        public void Commit() { End(); }

        public void Abort()
        {
            if (ended) return;
            database.RestoreState(before);
            End();
        }

        private void End()
        {
            ended = true;
            manager.Open.Remove(this);
        }

        public void Dispose() { Abort(); }
    }
}
