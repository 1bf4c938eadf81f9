// Stand-in for the CAD host's .NET API (geometry types): plain value types with the members the
// plug-in and the helper library call. Not the host's code.
using System;
using System.Globalization;

namespace ZwSoft.ZwCAD.Geometry
{
    public struct Point2d
    {
        public double X { get; }
        public double Y { get; }
        public Point2d(double x, double y) { X = x; Y = y; }
        public static Point2d Origin => new Point2d(0, 0);
        public double GetDistanceTo(Point2d p) => Math.Sqrt((p.X - X) * (p.X - X) + (p.Y - Y) * (p.Y - Y));
        public Vector2d GetVectorTo(Point2d p) => new Vector2d(p.X - X, p.Y - Y);
        public static Point2d operator +(Point2d p, Vector2d v) => new Point2d(p.X + v.X, p.Y + v.Y);
        public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
    }

    public struct Vector2d
    {
        public double X { get; }
        public double Y { get; }
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double Length => Math.Sqrt(X * X + Y * Y);
        public double Angle => Math.Atan2(Y, X) < 0 ? Math.Atan2(Y, X) + 2 * Math.PI : Math.Atan2(Y, X);
        public double GetAngleTo(Vector2d v) => Math.Acos(Math.Max(-1, Math.Min(1, (X * v.X + Y * v.Y) / (Length * v.Length))));
    }

    public struct Vector3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public double GetAngleTo(Vector3d v) => Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / (Length * v.Length))));
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double angle = GetAngleTo(v);
            return CrossProduct(v).DotProduct(reference) < 0 ? 2 * Math.PI - angle : angle;
        }
        public Vector3d TransformBy(Matrix3d m) => m.Apply(this);
        public static Vector3d operator *(Vector3d v, double s) => new Vector3d(v.X * s, v.Y * s, v.Z * s);
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
    }

    public struct Point3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d p) => GetVectorTo(p).Length;
        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        public Point3d Add(Vector3d v) => this + v;
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public Point2d Convert2d() => new Point2d(X, Y);
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3d p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }

    public struct Scale3d
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public Scale3d(double s) : this(s, s, s) { }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    /// <summary>An affine 3D transform stored as a 3x4 matrix (rows of rotation/scale, last column translation).</summary>
    public struct Matrix3d
    {
        private readonly double[] m;
        private Matrix3d(double[] values) { m = values; }
        private double this[int r, int c] => m == null ? (r == c ? 1 : 0) : m[r * 4 + c];
        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 });
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z });
        /// <summary>Rotation about an axis parallel to Z through the center (the only axis the plug-in uses).</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            // Only the sign of axis.Z is read here, so any axis becomes +Z, or −Z when Z is
            // negative, and a tilted or zero-Z axis counts as +Z. The host's Matrix3d.Rotation
            // instead turns about the axis exactly as given.
            double c = Math.Cos(angle), s = Math.Sin(angle) * (axis.Z < 0 ? -1 : 1);
            return Displacement(center - Point3d.Origin) * new Matrix3d(new double[] { c, -s, 0, 0, s, c, 0, 0, 0, 0, 1, 0 }) * Displacement(Point3d.Origin - center);
        }
        internal static Matrix3d ScaleRotateMove(Scale3d scale, double rotation, Point3d position) =>
            Displacement(position - Point3d.Origin) * Rotation(rotation, Vector3d.ZAxis, Point3d.Origin)
            * new Matrix3d(new double[] { scale.X, 0, 0, 0, 0, scale.Y, 0, 0, 0, 0, scale.Z, 0 });

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[12];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + (j == 3 ? a[i, 3] : 0);
            return new Matrix3d(r);
        }

        internal Point3d Apply(Point3d p) => new Point3d(
            this[0, 0] * p.X + this[0, 1] * p.Y + this[0, 2] * p.Z + this[0, 3],
            this[1, 0] * p.X + this[1, 1] * p.Y + this[1, 2] * p.Z + this[1, 3],
            this[2, 0] * p.X + this[2, 1] * p.Y + this[2, 2] * p.Z + this[2, 3]);
        internal Vector3d Apply(Vector3d v) => new Vector3d(
            this[0, 0] * v.X + this[0, 1] * v.Y + this[0, 2] * v.Z,
            this[1, 0] * v.X + this[1, 1] * v.Y + this[1, 2] * v.Z,
            this[2, 0] * v.X + this[2, 1] * v.Y + this[2, 2] * v.Z);
        /// <summary>The uniform scale factor of the transform (length of the transformed X axis).</summary>
        internal double ScaleFactor => Apply(Vector3d.XAxis).Length;
    }

    public struct Extents3d
    {
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public void AddPoint(Point3d p)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
    }

    public struct Extents2d
    {
        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
        public Extents2d(double minX, double minY, double maxX, double maxY) { MinPoint = new Point2d(minX, minY); MaxPoint = new Point2d(maxX, maxY); }
        public Extents2d(Point2d min, Point2d max) { MinPoint = min; MaxPoint = max; }
    }
}
