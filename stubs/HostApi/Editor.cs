// Stand-in for the CAD host's .NET API: the editor's prompts and selections. Each prompt takes
// the next input line from the host program stand-in (a point "x,y[,z]", a selection of hex
// handles or ALL, a string); an empty line or no more input cancels. Not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

    public class PromptPointOptions
    {
        public PromptPointOptions(string message) { Message = message; }
        /// <summary>
        /// Only the message is kept here, while the host's PromptPointOptions also offers keywords,
        /// a base point and AllowNone.
        /// </summary>
        public string Message { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status) { Status = status; }
        public PromptStatus Status { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectionSet
    {
        private readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public int Count => ids.Count;
        public ObjectId[] GetObjectIds() => ids.ToArray();
    }

    /// <summary>Filters on entity type (DXF name, code 0), layer (8) and block name (2); "*" and comma lists work.</summary>
    public class SelectionFilter
    {
        private readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }

        internal bool Matches(Entity entity)
        {
            foreach (var tv in values)
            {
                string actual;
                switch (tv.TypeCode)
                {
                    case (int)DxfCode.Start: actual = DxfName(entity); break;
                    case (int)DxfCode.LayerName: actual = entity.Layer; break;
                    case (int)DxfCode.BlockName: actual = (entity as BlockReference)?.Name; break;
                    default: throw new NotSupportedException("selection filter code " + tv.TypeCode + " is not supported by the stand-in");
                }
                if (actual == null || !Wildcard(Convert.ToString(tv.Value, CultureInfo.InvariantCulture), actual)) return false;
            }
            return true;
        }

        internal static string DxfName(Entity entity)
        {
            switch (entity)
            {
                case AttributeDefinition _: return "ATTDEF";
                case AttributeReference _: return "ATTRIB";
                case DBText _: return "TEXT";
                case BlockReference _: return "INSERT";
                case Polyline _: return "LWPOLYLINE";
                default: return entity.GetType().Name.ToUpperInvariant();
            }
        }

        private static bool Wildcard(string patterns, string text) =>
            patterns.Split(',').Any(p => Regex.IsMatch(text, "^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
    }

    public partial class Editor
    {
        internal Editor(Document document) { Document = document; }
        public Document Document { get; }
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        /// <summary>The view is kept (nothing is drawn); selections here are not limited to it.</summary>
        private readonly ViewTableRecord view = new ViewTableRecord();
        /// <summary>
        /// Only the center, width and height are copied into the returned record, while the host's
        /// view record also carries direction, twist and the other view settings.
        /// </summary>
        public ViewTableRecord GetCurrentView() => new ViewTableRecord { CenterPoint = view.CenterPoint, Width = view.Width, Height = view.Height };
        public void SetCurrentView(ViewTableRecord value) { view.CenterPoint = value.CenterPoint; view.Width = value.Width; view.Height = value.Height; }

        public void WriteMessage(string message) { HostStandIn.Host.Write(message); }

        /// <summary>Shows the prompt and reads the next input line; null means cancelled.</summary>
        internal static string Ask(string message)
        {
            HostStandIn.Host.Write((message ?? string.Empty).TrimStart('\n') + " ");
            string line = HostStandIn.Host.ReadLine();
            HostStandIn.Host.Write((line ?? string.Empty) + Environment.NewLine);
            return string.IsNullOrWhiteSpace(line) ? null : line.Trim();
        }

        internal static bool TryParsePoint(string text, out Point3d point)
        {
            point = Point3d.Origin;
            var parts = text.Split(',');
            var values = new double[3];
            if (parts.Length < 2 || parts.Length > 3) return false;
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return false;
            point = new Point3d(values[0], values[1], values[2]);
            return true;
        }

        public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                if (TryParsePoint(line, out Point3d point)) return new PromptPointResult(PromptStatus.OK, point);
                WriteMessage("\n需要点。\n");
            }
        }

        private IEnumerable<Entity> SpaceEntities()
        {
            var space = (BlockTableRecord)Document.Database.CurrentSpaceId.GetObject(OpenMode.ForRead);
            return space.Entities;
        }

        private List<ObjectId> ParseHandles(string line)
        {
            if (string.Equals(line, "ALL", StringComparison.OrdinalIgnoreCase)) return SpaceEntities().Select(e => e.ObjectId).ToList();
            var ids = new List<ObjectId>();
            foreach (string token in line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!long.TryParse(token, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long value)) continue;
                ObjectId id = Document.Database.GetObjectId(false, new Handle(value), 0);
                if (!id.IsErased && id.GetObject(OpenMode.ForRead) is Entity) ids.Add(id);
            }
            return ids;
        }

        private static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            var list = ids.ToList();
            return new PromptSelectionResult(list.Count == 0 ? PromptStatus.Error : PromptStatus.OK, list.Count == 0 ? null : new SelectionSet(list));
        }

        /// <summary>Uses the pick-first set when there is one; otherwise reads handles (or ALL) from the input.</summary>
        public PromptSelectionResult GetSelection()
        {
            List<ObjectId> ids;
            if (HostStandIn.Host.PickFirst.Count > 0)
            {
                ids = HostStandIn.Host.PickFirst.ToList();
                HostStandIn.Host.PickFirst.Clear();
            }
            else
            {
                string line = Ask("选择对象:");
                if (line == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
                ids = ParseHandles(line);
            }
            return Result(ids);
        }

        public PromptSelectionResult SelectAll() => Result(SpaceEntities().Select(e => e.ObjectId));
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Result(SpaceEntities().Where(filter.Matches).Select(e => e.ObjectId));

        /// <summary>The entities of the current space whose extents lie wholly inside the window.</summary>
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2)
        {
            double minX = Math.Min(pt1.X, pt2.X), maxX = Math.Max(pt1.X, pt2.X), minY = Math.Min(pt1.Y, pt2.Y), maxY = Math.Max(pt1.Y, pt2.Y);
            const double tolerance = 1e-6;
            return Result(SpaceEntities().Where(e => e.HasExtents).Where(e =>
            {
                Extents3d ext = e.GeometricExtents;
                return ext.MinPoint.X >= minX - tolerance && ext.MaxPoint.X <= maxX + tolerance && ext.MinPoint.Y >= minY - tolerance && ext.MaxPoint.Y <= maxY + tolerance;
            }).Select(e => e.ObjectId));
        }
    }
}
