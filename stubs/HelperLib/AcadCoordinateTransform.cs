// Stand-in for the maker's helper library (CKB), written from its callers: coordinate conversion, on
// the host API. Not the maker's code.
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadCoordinate
{
    public static class AcadCoordinateTransform
    {
        /// <summary>
        /// The point of the document's current UCS in display coordinates. The host API stand-in shows
        /// one view, the plan view of the world, whose display coordinates are world coordinates, so the
        /// point only goes from the UCS to the world.
        /// </summary>
        public static Point3d UCStoDCS(Document doc, Point3d point)
        {
            return point.TransformBy(doc.Editor.CurrentUserCoordinateSystem);
        }
    }
}
