using System.Linq;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace PowerPlugin.Tests
{
    public class CompanyLogoTests
    {
        [Fact]
        public void GstbPutsTheLogoAtEveryFramesAndSummarySheetsPointAndReplacesTheOldOnes()
        {
            Database db = HostSession.NewDrawing().Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = "标准图框" });
                ((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = "材料汇总表" });
                ((RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForWrite)).Add(new RegAppTableRecord { Name = "CylariaXData" });
                ObjectId paperSpace = ((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead))[BlockTableRecord.PaperSpace];
                AddSheet(trans, db, db.CurrentSpaceId, "标准图框", "DrawingFrame", new Point3d(380, 10, 0));
                AddSheet(trans, db, db.CurrentSpaceId, "标准图框", "DrawingFrame", new Point3d(800, 10, 0));
                AddSheet(trans, db, paperSpace, "材料汇总表", "SummaryTable", new Point3d(370, 20, 0));
                AddSheet(trans, db, db.CurrentSpaceId, "0", "DrawingFrame", new Point3d(1200, 10, 0));
                trans.Commit();
            }

            var expected = new[] { "*Model_Space|380,10", "*Model_Space|800,10", "*Paper_Space|370,20" };
            HostSession.Run("GSTB");
            Assert.Equal(expected, Logos(db));
            HostSession.Run("GSTB");
            Assert.Equal(expected, Logos(db));
        }

        /// <summary>A sheet block on the layer, flagged, whose 公司图标 attribute stands at the point.</summary>
        private static void AddSheet(Transaction trans, Database db, ObjectId space, string layer, string flag, Point3d logoPoint)
        {
            ObjectId block = ((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(new BlockTableRecord { Name = "S" + logoPoint.X });
            var sheet = new BlockReference(Point3d.Origin, block) { Layer = layer };
            ((BlockTableRecord)trans.GetObject(space, OpenMode.ForWrite)).AppendEntity(sheet);
            sheet.XData = new ResultBuffer(new TypedValue(1001, "CylariaXData"), new TypedValue(1000, flag));
            sheet.AttributeCollection.AppendAttribute(new AttributeReference { Tag = "公司图标", Position = logoPoint });
        }

        /// <summary>The logo references (block 公司LOGO on layer 公司LOGO, flagged LOGO) as space|position.</summary>
        private static string[] Logos(Database db)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                return ((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (BlockTableRecord)trans.GetObject(id, OpenMode.ForRead)).Where(space => space.IsLayout)
                    .SelectMany(space => space.Cast<ObjectId>().Select(id => trans.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>()
                        .Where(br => br.Name == "公司LOGO" && br.Layer == "公司LOGO" && (string)br.GetXDataForApplication("CylariaXData").AsArray()[1].Value == "LOGO")
                        .Select(br => space.Name + "|" + br.Position.X + "," + br.Position.Y))
                    .OrderBy(s => s).ToArray();
            }
        }
    }
}
