// Stand-in for the CAD host's drawing files: the stand-in writes and reads its own XML text format
// under the given file name (not real DWG). Every object's state round-trips. Not the host's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    internal static class DrawingFile
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static void Write(Database db, string fileName)
        {
            var root = new XElement("Drawing",
                new XAttribute("nextHandle", db.NextHandle.ToString("X")),
                new XAttribute("blockTable", db.BlockTableHandle.ToString("X")),
                new XAttribute("layerTable", db.LayerTableHandle.ToString("X")),
                new XAttribute("linetypeTable", db.LinetypeTableHandle.ToString("X")),
                new XAttribute("regAppTable", db.RegAppTableHandle.ToString("X")),
                new XAttribute("namedObjects", db.NamedObjectsHandle.ToString("X")),
                new XAttribute("modelSpace", db.ModelSpaceHandle.ToString("X")),
                new XAttribute("currentSpace", db.CurrentSpaceHandle.ToString("X")));
            foreach (var obj in db.Objects.Where(o => !o.IsErased).OrderBy(o => o.Handle.Value)) root.Add(Save(obj));
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(folder)) throw new Runtime.Exception(Runtime.ErrorStatus.FileNotFound, "folder not found: " + folder);
            new XDocument(root).Save(fileName);
        }

        internal static void Read(Database db, string fileName)
        {
            XElement root;
            try { root = XDocument.Load(fileName).Root; }
            catch (System.Xml.XmlException ex) { throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "not a drawing file: " + fileName + ": " + ex.Message); }
            foreach (var obj in db.Objects.ToList()) { db.RemoveObject(obj.Handle.Value); obj.Detach(); }
            db.BlockTableHandle = Hex(root, "blockTable");
            db.LayerTableHandle = Hex(root, "layerTable");
            db.LinetypeTableHandle = Hex(root, "linetypeTable");
            db.RegAppTableHandle = Hex(root, "regAppTable");
            db.NamedObjectsHandle = Hex(root, "namedObjects");
            db.ModelSpaceHandle = Hex(root, "modelSpace");
            db.CurrentSpaceHandle = Hex(root, "currentSpace");
            foreach (var e in root.Elements())
            {
                var type = typeof(DrawingFile).Assembly.GetType("ZwSoft.ZwCAD.DatabaseServices." + e.Name.LocalName, true);
                var obj = (DBObject)Activator.CreateInstance(type, true);
                db.PutObject(obj, Hex(e, "handle"));
                obj.LoadInto(db, e);
            }
            db.NextHandle = Math.Max(db.NextHandle, Hex(root, "nextHandle"));
        }

        internal static XElement Save(DBObject obj)
        {
            var e = new XElement(obj.GetType().Name);
            obj.Save(e);
            return e;
        }

        internal static long Hex(XElement e, string name)
        {
            string text = (string)e.Attribute(name);
            return string.IsNullOrEmpty(text) ? 0 : long.Parse(text, NumberStyles.HexNumber);
        }

        internal static List<long> HexList(string text) =>
            (text ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(h => long.Parse(h, NumberStyles.HexNumber)).ToList();

        internal static string Format(Point3d p) => string.Format(Inv, "{0:R},{1:R},{2:R}", p.X, p.Y, p.Z);
        internal static string Format(Point2d p) => string.Format(Inv, "{0:R},{1:R}", p.X, p.Y);

        internal static Point3d Point(string text)
        {
            if (string.IsNullOrEmpty(text)) return Point3d.Origin;
            var v = text.Split(',').Select(s => double.Parse(s, Inv)).ToArray();
            return new Point3d(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }

        internal static Point2d Point2(string text)
        {
            var p = Point(text);
            return new Point2d(p.X, p.Y);
        }

        internal static XElement SaveTypedValue(string name, TypedValue tv)
        {
            object v = tv.Value;
            string kind = v == null ? "null" : v is Point3d ? "point" : v is Handle ? "handle" : v is byte[] ? "bytes" : v.GetType().Name;
            string text = v is Point3d p ? Format(p) : v is Handle h ? h.ToString() : v is byte[] b ? Convert.ToBase64String(b)
                : Convert.ToString(v, Inv);
            return new XElement(name, new XAttribute("code", tv.TypeCode), new XAttribute("kind", kind), new XAttribute("value", text ?? string.Empty));
        }

        internal static TypedValue LoadTypedValue(XElement e)
        {
            string text = (string)e.Attribute("value");
            string kind = (string)e.Attribute("kind");
            object v;
            switch (kind)
            {
                case "null": v = null; break;
                case "point": v = Point(text); break;
                case "handle": v = new Handle(long.Parse(text, NumberStyles.HexNumber)); break;
                case "bytes": v = Convert.FromBase64String(text); break;
                default: v = Convert.ChangeType(text, Type.GetType("System." + kind), Inv); break;
            }
            return new TypedValue((int)e.Attribute("code"), v);
        }
    }
}
