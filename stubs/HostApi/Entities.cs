// Stand-in for the CAD host's .NET API: drawing entities (lines, polylines, texts, block
// references with attributes), their extents and transforms, and layouts. Not the host's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public int ColorIndex { get => Color.ColorIndex; set => Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); }
        public string Linetype { get; set; } = "ByLayer";
        public double LinetypeScale { get; set; } = 1;
        public bool Visible { get; set; } = true;
        public ObjectId BlockId => OwnerId;

        /// <summary>The entity's bounding box in world coordinates.</summary>
        public virtual Extents3d GeometricExtents => throw new Runtime.Exception(ErrorStatus.NotApplicable, "no extents");
        internal virtual bool HasExtents => false;
        public virtual void TransformBy(Matrix3d transform) { }

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("layer", Layer);
            e.SetAttributeValue("color", Color.Save());
            e.SetAttributeValue("linetype", Linetype);
            e.SetAttributeValue("ltscale", LinetypeScale);
            if (!Visible) e.SetAttributeValue("visible", "false");
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            Layer = (string)e.Attribute("layer") ?? "0";
            Color = Color.Load((string)e.Attribute("color"));
            Linetype = (string)e.Attribute("linetype") ?? "ByLayer";
            LinetypeScale = (double?)e.Attribute("ltscale") ?? 1;
            Visible = (string)e.Attribute("visible") != "false";
        }

        internal static Extents3d ExtentsOf(IEnumerable<Point3d> points)
        {
            var list = points.ToList();
            var ext = new Extents3d(list[0], list[0]);
            foreach (var p in list) ext.AddPoint(p);
            return ext;
        }
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint { get; set; }
        public virtual Point3d EndPoint { get; set; }
        public virtual double Length => 0;
    }

    public class Line : Curve
    {
        public Line() { }
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public override double Length => StartPoint.DistanceTo(EndPoint);
        public double Angle => new Vector2d(EndPoint.X - StartPoint.X, EndPoint.Y - StartPoint.Y).Angle;
        internal override bool HasExtents => true;
        public override Extents3d GeometricExtents => ExtentsOf(new[] { StartPoint, EndPoint });
        public override void TransformBy(Matrix3d m) { StartPoint = StartPoint.TransformBy(m); EndPoint = EndPoint.TransformBy(m); }
        internal override void Save(XElement e) { base.Save(e); e.SetAttributeValue("start", DrawingFile.Format(StartPoint)); e.SetAttributeValue("end", DrawingFile.Format(EndPoint)); }
        internal override void Load(XElement e) { base.Load(e); StartPoint = DrawingFile.Point((string)e.Attribute("start")); EndPoint = DrawingFile.Point((string)e.Attribute("end")); }
    }

    public class Polyline : Curve
    {
        private class Vertex { public Point2d Point; public double Bulge, StartWidth, EndWidth; }
        private List<Vertex> vertices = new List<Vertex>();

        public Polyline() { }
        public Polyline(int vertices) { }
        public bool Closed { get; set; }
        public double Elevation { get; set; }
        /// <summary>
        /// This is always the Z axis here, while the host returns the polyline's stored normal,
        /// which can point another way.
        /// </summary>
        public Vector3d Normal => Vector3d.ZAxis;
        public int NumberOfVertices => vertices.Count;
        private double constantWidth;
        public double ConstantWidth
        {
            get => constantWidth;
            set { constantWidth = value; foreach (var v in vertices) { v.StartWidth = value; v.EndWidth = value; } }
        }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) =>
            vertices.Insert(index, new Vertex { Point = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        public Point2d GetPoint2dAt(int index) => vertices[index].Point;
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].Point.X, vertices[index].Point.Y, Elevation);
        public void SetPointAt(int index, Point2d pt) { vertices[index].Point = pt; }
        public override Point3d StartPoint { get => GetPoint3dAt(0); set => SetPointAt(0, value.Convert2d()); }
        public override Point3d EndPoint { get => GetPoint3dAt(vertices.Count - 1); set => SetPointAt(vertices.Count - 1, value.Convert2d()); }

        public override double Length
        {
            get
            {
                double length = 0;
                int segments = Closed ? vertices.Count : vertices.Count - 1;
                for (int i = 0; i < segments; i++)
                {
                    double chord = vertices[i].Point.GetDistanceTo(vertices[(i + 1) % vertices.Count].Point);
                    double bulge = vertices[i].Bulge;
                    if (bulge == 0) { length += chord; continue; }
                    double angle = 4 * Math.Atan(Math.Abs(bulge));
                    length += chord / (2 * Math.Sin(angle / 2)) * angle;
                }
                return length;
            }
        }

        internal override bool HasExtents => vertices.Count > 0;
        /// <summary>
        /// Only the vertices are boxed here, so the outward swell of bulged segments and any widths
        /// are left out. The host's extents do cover the arcs.
        /// </summary>
        public override Extents3d GeometricExtents => ExtentsOf(Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt));

        /// <summary>
        /// Only the vertex positions move here, and elevation, bulges and widths stay as they were.
        /// So a scale leaves the widths unchanged, and a mirror does not reverse the arc directions
        /// as it does in the host.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            foreach (var v in vertices)
            {
                Point3d p = new Point3d(v.Point.X, v.Point.Y, Elevation).TransformBy(m);
                v.Point = new Point2d(p.X, p.Y);
            }
        }

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("closed", Closed);
            e.SetAttributeValue("elevation", Elevation);
            e.SetAttributeValue("width", constantWidth);
            foreach (var v in vertices)
                e.Add(new XElement("Vertex", new XAttribute("point", DrawingFile.Format(v.Point)), new XAttribute("bulge", v.Bulge),
                    new XAttribute("startWidth", v.StartWidth), new XAttribute("endWidth", v.EndWidth)));
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            Closed = (bool?)e.Attribute("closed") ?? false;
            Elevation = (double?)e.Attribute("elevation") ?? 0;
            constantWidth = (double?)e.Attribute("width") ?? 0;
            vertices = e.Elements("Vertex").Select(x => new Vertex
            {
                Point = DrawingFile.Point2((string)x.Attribute("point")),
                Bulge = (double)x.Attribute("bulge"),
                StartWidth = (double)x.Attribute("startWidth"),
                EndWidth = (double)x.Attribute("endWidth"),
            }).ToList();
        }
    }

    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public string TextString { get; set; } = string.Empty;
        public double Height { get; set; } = 2.5;
        public double WidthFactor { get; set; } = 1;
        public double Rotation { get; set; }
        public ObjectId TextStyleId { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public bool IsDefaultAlignment => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;

        internal override bool HasExtents => true;
        /// <summary>Approximate box: each character as wide as the text height times the width factor.</summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                double width = Math.Max(1, TextString.Length) * Height * WidthFactor;
                Point3d anchor = IsDefaultAlignment ? Position : AlignmentPoint;
                double left = HorizontalMode == TextHorizontalMode.TextCenter || HorizontalMode == TextHorizontalMode.TextMid ? width / 2
                    : HorizontalMode == TextHorizontalMode.TextRight ? width : 0;
                double bottom = VerticalMode == TextVerticalMode.TextVerticalMid ? Height / 2 : VerticalMode == TextVerticalMode.TextTop ? Height : 0;
                // Rotation is not applied, so the box always stays axis-aligned at the anchor,
                // while the host's extents follow the rotated text. For example, "AB" with height
                // 2.5, width factor 1 and TextCenter gives width 2 × 2.5 × 1 = 5, so the box runs
                // from anchor.X − 2.5 to anchor.X + 2.5 and from anchor.Y up to anchor.Y + 2.5.
                return new Extents3d(new Point3d(anchor.X - left, anchor.Y - bottom, anchor.Z), new Point3d(anchor.X - left + width, anchor.Y - bottom + Height, anchor.Z));
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            double scale = m.ScaleFactor;
            Vector3d direction = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            Position = Position.TransformBy(m);
            AlignmentPoint = AlignmentPoint.TransformBy(m);
            Height *= scale;
            Rotation = Math.Atan2(direction.Y, direction.X);
        }

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("position", DrawingFile.Format(Position));
            e.SetAttributeValue("alignment", DrawingFile.Format(AlignmentPoint));
            e.SetAttributeValue("text", TextString);
            e.SetAttributeValue("height", Height);
            e.SetAttributeValue("widthFactor", WidthFactor);
            e.SetAttributeValue("rotation", Rotation);
            e.SetAttributeValue("hmode", (int)HorizontalMode);
            e.SetAttributeValue("vmode", (int)VerticalMode);
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            Position = DrawingFile.Point((string)e.Attribute("position"));
            AlignmentPoint = DrawingFile.Point((string)e.Attribute("alignment"));
            TextString = (string)e.Attribute("text") ?? string.Empty;
            Height = (double?)e.Attribute("height") ?? 2.5;
            WidthFactor = (double?)e.Attribute("widthFactor") ?? 1;
            Rotation = (double?)e.Attribute("rotation") ?? 0;
            HorizontalMode = (TextHorizontalMode)((int?)e.Attribute("hmode") ?? 0);
            VerticalMode = (TextVerticalMode)((int?)e.Attribute("vmode") ?? 0);
        }
    }

    public class AttributeDefinition : DBText
    {
        public AttributeDefinition() { }
        public AttributeDefinition(Point3d position, string text, string tag, string prompt, ObjectId style)
        {
            Position = position; TextString = text; Tag = tag; Prompt = prompt; TextStyleId = style;
        }
        public string Tag { get; set; } = string.Empty;
        public string Prompt { get; set; } = string.Empty;
        public bool Constant { get; set; }
        public bool Invisible { get; set; }
        public bool LockPositionInBlock { get; set; }
        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("tag", Tag); e.SetAttributeValue("prompt", Prompt);
            e.SetAttributeValue("constant", Constant); e.SetAttributeValue("invisible", Invisible);
        }
        internal override void Load(XElement e)
        {
            base.Load(e);
            Tag = (string)e.Attribute("tag") ?? string.Empty; Prompt = (string)e.Attribute("prompt") ?? string.Empty;
            Constant = (bool?)e.Attribute("constant") ?? false; Invisible = (bool?)e.Attribute("invisible") ?? false;
        }
    }

    public class AttributeReference : DBText
    {
        public AttributeReference() { }
        public string Tag { get; set; } = string.Empty;
        public bool Invisible { get; set; }
        public bool IsConstant { get; private set; }
        public bool LockPositionInBlock { get; set; }

        public void SetAttributeFromBlock(AttributeDefinition definition, Matrix3d blockTransform)
        {
            Tag = definition.Tag;
            TextString = definition.TextString;
            Invisible = definition.Invisible;
            IsConstant = definition.Constant;
            Layer = definition.Layer;
            Color = definition.Color;
            Position = definition.Position;
            AlignmentPoint = definition.AlignmentPoint;
            Height = definition.Height;
            WidthFactor = definition.WidthFactor;
            Rotation = definition.Rotation;
            HorizontalMode = definition.HorizontalMode;
            VerticalMode = definition.VerticalMode;
            TextStyleId = definition.TextStyleId;
            TransformBy(blockTransform);
        }

        internal override void Save(XElement e) { base.Save(e); e.SetAttributeValue("tag", Tag); e.SetAttributeValue("invisible", Invisible); e.SetAttributeValue("constant", IsConstant); }
        internal override void Load(XElement e)
        {
            base.Load(e);
            Tag = (string)e.Attribute("tag") ?? string.Empty;
            Invisible = (bool?)e.Attribute("invisible") ?? false;
            IsConstant = (bool?)e.Attribute("constant") ?? false;
        }
    }

    public class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        private List<ObjectId> Live =>
            owner.AttributeHandles.Select(h => owner.Database?.Find(h)).Where(a => a != null && !a.IsErased).Select(a => a.ObjectId).ToList();
        public int Count => Live.Count;
        public ObjectId this[int index] => Live[index];

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            owner.RequireDatabase();
            ObjectId id = attribute.Database == null ? owner.Database.AddObject(attribute, owner.ObjectId) : attribute.ObjectId;
            attribute.OwnerHandle = owner.Handle.Value;
            owner.AttributeHandles.Add(id.Handle.Value);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Live.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockReference : Entity
    {
        internal List<long> AttributeHandles = new List<long>();

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }
        internal BlockReference() : this(Point3d.Origin, ObjectId.Null) { }

        public Point3d Position { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public double Rotation { get; set; }
        /// <summary>
        /// This is always the Z axis, and BlockTransform assumes it too, while in the host a block
        /// reference can have a normal of its own.
        /// </summary>
        public Vector3d Normal => Vector3d.ZAxis;
        public AttributeCollection AttributeCollection { get; }
        public ObjectId BlockTableRecord { get; set; }
        public string Name => (BlockTableRecord.Resolve() as BlockTableRecord)?.Name ?? string.Empty;

        public Matrix3d BlockTransform
        {
            get
            {
                var btr = BlockTableRecord.Resolve() as BlockTableRecord;
                Point3d origin = btr?.Origin ?? Point3d.Origin;
                return Matrix3d.ScaleRotateMove(ScaleFactors, Rotation, Position) * Matrix3d.Displacement(Point3d.Origin - origin);
            }
        }

        internal override bool HasExtents => true;
        public override Extents3d GeometricExtents
        {
            get
            {
                var points = new List<Point3d>();
                var btr = BlockTableRecord.Resolve() as BlockTableRecord;
                Matrix3d transform = BlockTransform;
                if (btr != null)
                    foreach (var entity in btr.Entities.Where(en => en.HasExtents && !(en is AttributeDefinition)))
                    {
                        var ext = entity.GeometricExtents;
                        // Only each inner box's two corners are transformed, so under a rotation
                        // the result can differ from the host's extents, which cover all of the
                        // rotated geometry. For example, a unit square rotated 45° maps (0,0) to
                        // (0,0) and (1,1) to (0,1.414), giving a box of zero width, while the
                        // host's box runs from x −0.707 to 0.707.
                        points.Add(ext.MinPoint.TransformBy(transform));
                        points.Add(ext.MaxPoint.TransformBy(transform));
                    }
                foreach (ObjectId id in AttributeCollection)
                {
                    var ext = ((AttributeReference)id.Resolve()).GeometricExtents;
                    points.Add(ext.MinPoint);
                    points.Add(ext.MaxPoint);
                }
                if (points.Count == 0) points.Add(Position);
                return ExtentsOf(points);
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            Vector3d xAxis = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0).TransformBy(m);
            double scale = m.ScaleFactor;
            Position = Position.TransformBy(m);
            Rotation = Math.Atan2(xAxis.Y, xAxis.X);
            ScaleFactors = new Scale3d(ScaleFactors.X * scale, ScaleFactors.Y * scale, ScaleFactors.Z * scale);
            foreach (ObjectId id in AttributeCollection) ((AttributeReference)id.Resolve()).TransformBy(m);
        }

        public override void Erase(bool erasing)
        {
            base.Erase(erasing);
            foreach (ObjectId id in AttributeHandles.Select(h => Database.Id(h)))
                if (id.Resolve() != null) id.Resolve().Erase(erasing);
        }

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("block", BlockTableRecord.Handle.ToString());
            e.SetAttributeValue("position", DrawingFile.Format(Position));
            e.SetAttributeValue("scale", DrawingFile.Format(new Point3d(ScaleFactors.X, ScaleFactors.Y, ScaleFactors.Z)));
            e.SetAttributeValue("rotation", Rotation);
            e.SetAttributeValue("attributes", string.Join(" ", AttributeHandles.Select(h => h.ToString("X"))));
        }

        internal override void Load(XElement e)
        {
            base.Load(e);
            BlockTableRecord = Database.Id(DrawingFile.Hex(e, "block"));
            Position = DrawingFile.Point((string)e.Attribute("position"));
            Point3d scale = DrawingFile.Point((string)e.Attribute("scale"));
            ScaleFactors = new Scale3d(scale.X, scale.Y, scale.Z);
            Rotation = (double?)e.Attribute("rotation") ?? 0;
            AttributeHandles = DrawingFile.HexList((string)e.Attribute("attributes"));
        }
    }

    /// <summary>A page setup: what PlotSettingsValidator (Plotting.cs) set on it is kept as it was given.</summary>
    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }
        internal PlotSettings() { }
        public bool ModelType { get; internal set; }
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = string.Empty;
        public Extents2d PlotWindowArea { get; internal set; }
        public PlotPaperUnit PlotPaperUnits { get; internal set; }
        public PlotRotation PlotRotation { get; internal set; }
        public bool UseStandardScale { get; internal set; }
        public StdScaleType StdScaleType { get; internal set; }
        public PlotType PlotType { get; internal set; }

        /// <summary>Takes the other page setup's settings (a layout's, for one plot).</summary>
        public void CopyFrom(PlotSettings other)
        {
            var e = new XElement("PlotSettings");
            other.Save(e);
            LoadSettings(e);
        }

        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("modelType", ModelType);
            e.SetAttributeValue("device", PlotConfigurationName);
            e.SetAttributeValue("media", CanonicalMediaName);
            e.SetAttributeValue("window", DrawingFile.Format(PlotWindowArea.MinPoint) + ";" + DrawingFile.Format(PlotWindowArea.MaxPoint));
            e.SetAttributeValue("units", PlotPaperUnits);
            e.SetAttributeValue("rotation", PlotRotation);
            e.SetAttributeValue("standardScale", UseStandardScale);
            e.SetAttributeValue("scaleType", StdScaleType);
            e.SetAttributeValue("plotType", PlotType);
        }

        internal override void Load(XElement e) { base.Load(e); LoadSettings(e); }

        private void LoadSettings(XElement e)
        {
            ModelType = (bool?)e.Attribute("modelType") ?? false;
            PlotConfigurationName = (string)e.Attribute("device") ?? "None";
            CanonicalMediaName = (string)e.Attribute("media") ?? string.Empty;
            string[] window = ((string)e.Attribute("window") ?? "0,0;0,0").Split(';');
            PlotWindowArea = new Extents2d(DrawingFile.Point2(window[0]), DrawingFile.Point2(window[1]));
            PlotPaperUnits = (PlotPaperUnit)Enum.Parse(typeof(PlotPaperUnit), (string)e.Attribute("units") ?? "Inches");
            PlotRotation = (PlotRotation)Enum.Parse(typeof(PlotRotation), (string)e.Attribute("rotation") ?? "Degrees000");
            UseStandardScale = (bool?)e.Attribute("standardScale") ?? false;
            StdScaleType = (StdScaleType)Enum.Parse(typeof(StdScaleType), (string)e.Attribute("scaleType") ?? "ScaleToFit");
            PlotType = (PlotType)Enum.Parse(typeof(PlotType), (string)e.Attribute("plotType") ?? "Display");
        }
    }

    public class Layout : PlotSettings
    {
        public Layout() { }
        public string LayoutName { get; set; } = string.Empty;
        public int TabOrder { get; set; }
        private long blockTableRecord;
        public ObjectId BlockTableRecordId
        {
            get => Database == null ? ObjectId.Null : Database.Id(blockTableRecord);
            internal set { blockTableRecord = value.Handle.Value; ModelType = value.Resolve() is BlockTableRecord btr && btr.Name == BlockTableRecord.ModelSpace; }
        }
        internal override void Save(XElement e)
        {
            base.Save(e);
            e.SetAttributeValue("name", LayoutName); e.SetAttributeValue("tab", TabOrder); e.SetAttributeValue("block", blockTableRecord.ToString("X"));
        }
        internal override void Load(XElement e)
        {
            base.Load(e);
            LayoutName = (string)e.Attribute("name"); TabOrder = (int)e.Attribute("tab"); blockTableRecord = DrawingFile.Hex(e, "block");
        }
    }

    public class LayoutManager
    {
        public static LayoutManager Current { get; } = new LayoutManager();
        /// <summary>
        /// Layouts are looked up in the active document's database here, while the host's
        /// LayoutManager works on the working database, which can be a different one.
        /// </summary>
        private static Database Working => ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database;
        public ObjectId GetLayoutId(string name)
        {
            var layouts = (DBDictionary)Working.LayoutDictionaryId.Resolve();
            return layouts.Contains(name) ? layouts.GetAt(name) : ObjectId.Null;
        }
    }
}
