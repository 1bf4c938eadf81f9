// Stand-in for the maker's helper library (CKB), written from its callers: a jig that draws a
// polyline point by point, on the host API. Each drag takes one point; the caller then calls Update
// in a transaction and adds the polyline to the drawing the first time (keeping its id in
// m_PolyLine). A cancelled point sets the status Modified, after which the caller ends. Not the
// maker's code.
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadJig
{
    public class PolyLineJig : Jig
    {
        public enum PolyLineJigStatus { Normal, Modified, Ended }

        public PolyLineJigStatus JigStatus { get; set; } = PolyLineJigStatus.Normal;

        /// <summary>The polyline once the caller has added it to the drawing; Null before.</summary>
        public ObjectId m_PolyLine = ObjectId.Null;

        private Point3d? m_NextPoint;

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            PromptPointResult result = prompts.AcquirePoint(new JigPromptPointOptions(m_PolyLine.IsNull ? "\n指定起点:" : "\n指定下一点:"));
            if (result.Status != PromptStatus.OK)
            {
                JigStatus = PolyLineJigStatus.Modified;
                return SamplerStatus.Cancel;
            }
            m_NextPoint = result.Value;
            return SamplerStatus.OK;
        }

        /// <summary>
        /// The polyline with the last point taken added: a new one until m_PolyLine is set, then that
        /// one opened for write in the current transaction; null when the last drag took no point.
        /// </summary>
        public Polyline Update()
        {
            if (m_NextPoint == null) return null;
            Polyline poly = m_PolyLine.IsNull ? new Polyline() : (Polyline)m_PolyLine.GetObject(OpenMode.ForWrite);
            Point3d point = m_NextPoint.Value;
            poly.AddVertexAt(poly.NumberOfVertices, new Point2d(point.X, point.Y), 0, poly.ConstantWidth, poly.ConstantWidth);
            m_NextPoint = null;
            return poly;
        }
    }
}
