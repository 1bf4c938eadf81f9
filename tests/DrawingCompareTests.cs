using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace PowerPlugin.Tests
{
    /// <summary>TZBJ on the order D001 of a temporary work folder, whose project's earlier order is D000.</summary>
    public class DrawingCompareTests : OrderFolderTests
    {
        private readonly string login = File.ReadAllText(LoginConfig.GetLoginXmlPath());

        public DrawingCompareTests()
        {
            CloseDocuments();
        }

        public override void Dispose()
        {
            CloseDocuments();
            File.WriteAllText(LoginConfig.GetLoginXmlPath(), login);
            base.Dispose();
        }

        [Fact]
        public void TzbjDownloadsMatchesComparesPlotsAndUploadsTheEarlierOrder()
        {
            using (var server = new WebServiceFixture())
            {
                // The logged-in user zhangsan/secret (DES texts as in LoginTests) has the id 7.
                server.Sql("INSERT INTO snsj_def_user VALUES (7, ?, ?)", "4xtUl3wA2TpG3UpZh5BS8Q==", "+v3JRwTrtOM=");
                LoginConfig.WriteLoginXml("zhangsan", "secret");
                server.Sql("INSERT INTO PM_DESIGN (DESIGN_ID, PROJECT_ID, DJ_NO) VALUES (1, 1, 'D000'), (2, 1, 'D001')");

                // A: one line kept, one removed, one added; H only in history, its frame turned half round
                // to (500,-297)-(920,0); C only current.
                Database a = Drawing(0, "S-01", "总平面图", 10, 20), h = Drawing(920, "S-02", "配电图");
                using (Transaction trans = h.TransactionManager.StartTransaction())
                {
                    SpaceEntities(trans, h).OfType<BlockReference>().Single().Rotation = Math.PI;
                    trans.Commit();
                }
                server.Sql("INSERT INTO DJ_FILE (DJ_NO, FILE_KIND, FILE_NAME, FILE_CONTENT) VALUES ('D000', 'DWG', 'A.dwg', ?), ('D000', 'DWG', 'H.dwg', ?)",
                    Bytes(a), Bytes(h));
                using (Transaction trans = a.TransactionManager.StartTransaction())
                {
                    SpaceEntities(trans, a).OfType<Line>().Single(l => l.StartPoint.X == 20).Erase();
                    AddEntity(trans, a, new Line(new Point3d(30, 30, 0), new Point3d(130, 30, 0)));
                    trans.Commit();
                }
                Drawing(1000, "S-03", "照明图").SaveAs(Path.Combine(order, "C.dwg"), DwgVersion.Current);
                OpenInOrder(a, "A.dwg");

                string[] history = null, downloaded = null, matched = null, pdfs = null;
                using (var dialogs = new Dialogs()
                    .On<DwgCompareForm>(f =>
                    {
                        history = Dialogs.Find<ComboBox>(f, "comboBox_HistoryVersion").Items.Cast<object>().Select(i => Dialogs.Find<ComboBox>(f, "comboBox_HistoryVersion").GetItemText(i)).ToArray();
                        Dialogs.Click(f, "button_DownLoad");
                        downloaded = Rows(f, "dataGridView_DwgCompare", "DWGCurrentNeededCompareFileName", "DWGHistoryNeededCompareFileName", "DWGCurrentResultCompareFileName");
                        Dialogs.Click(f, "button_CompareDwg");
                        Dialogs.Click(f, "button_MatchDwg");
                        matched = Rows(f, "dataGridView_DwgCompare", "DWGCurrentNeededCompareFileName", "DWGHistoryNeededCompareFileName", "DWGCurrentResultCompareFileName", "DWGHistoryResultCompareFileName");
                        Dialogs.Click(f, "button_PlotPdf");
                        Dialogs.Click(f, "button_MatchPdf");
                        pdfs = Rows(f, "dataGridView_PdfCompare", "CurrentCompareFileNameDWG", "HistoryCompareFileNameDWG", "CurrentCompareFileNamePDF", "HistoryCompareFileNamePDF", "CompareType");
                        Dialogs.Click(f, "button_Upload");
                        f.Close();
                    })
                    .OnMessage("下载完成！")
                    .OnMessage("比较结果上传完成！"))
                {
                    HostSession.Run("TZBJ");
                    Assert.True(dialogs.Done);
                }

                Assert.Equal(new[] { "D000" }, history);
                Assert.Equal(new[] { "A.dwg", "H.dwg" }, Directory.GetFiles(Path.Combine(order, "设计图(历史)")).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(new[] { "A.dwg|A.dwg|", "C.dwg||", "|H.dwg|" }, downloaded);
                Assert.Equal(new[] { "A.dwg|A.dwg|A.dwg|A.dwg", "C.dwg||C.dwg|", "|H.dwg||H.dwg" }, matched);

                string gray = "128,128,128", red = "255,0,0";
                Assert.Equal(new[] { "INSERT " + gray, "ATTRIB " + gray, "ATTRIB " + gray, "LINE (10,10,0) " + gray, "LINE (30,30,0) " + red },
                    Colours(Path.Combine(order, "图纸比较(当前DWG)", "A.dwg")));
                Assert.Equal(new[] { "INSERT " + gray, "ATTRIB " + gray, "ATTRIB " + gray, "LINE (10,10,0) " + gray, "LINE (20,20,0) " + red },
                    Colours(Path.Combine(order, "图纸比较(历史DWG)", "A.dwg")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(order, "C.dwg")), File.ReadAllBytes(Path.Combine(order, "图纸比较(当前DWG)", "C.dwg")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(order, "设计图(历史)", "H.dwg")), File.ReadAllBytes(Path.Combine(order, "图纸比较(历史DWG)", "H.dwg")));

                string current = Path.Combine(order, "图纸比较(当前PDF)"), old = Path.Combine(order, "图纸比较(历史PDF)");
                Assert.Equal(new[] { "A|A|S-01-总平面图.pdf|S-01-总平面图.pdf|0", "C||S-03-照明图.pdf||1", "|H||S-02-配电图.pdf|-1" }, pdfs);
                Assert.Equal(new[] { 500.0, -297, 920, 0 }, PlotWindow(Path.Combine(old, "H", "S-02-配电图.pdf")));

                var uploaded = server.Query("SELECT DJ_NO, CURRENT_VERSION, OLD_VERSION, CURRENT_FILE_NAME, OLD_FILE_NAME, FILE_TYPE, USER_ID, CURRENT_CONTENT, OLD_CONTENT FROM FILE_VERSION_DATA ORDER BY FILE_TYPE DESC").Rows;
                Assert.Equal(new[] { "D001|D001|D000|S-03-照明图.pdf||1|7", "D001|D001|D000|S-01-总平面图.pdf|S-01-总平面图.pdf|0|7", "D001|D001|D000||S-02-配电图.pdf|-1|7" },
                    uploaded.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray.Take(7))));
                Assert.Equal(File.ReadAllBytes(Path.Combine(current, "C", "S-03-照明图.pdf")), uploaded[0]["CURRENT_CONTENT"]);
                Assert.Equal(File.ReadAllBytes(Path.Combine(current, "A", "S-01-总平面图.pdf")), uploaded[1]["CURRENT_CONTENT"]);
                Assert.Equal(File.ReadAllBytes(Path.Combine(old, "A", "S-01-总平面图.pdf")), uploaded[1]["OLD_CONTENT"]);
                Assert.Equal(File.ReadAllBytes(Path.Combine(old, "H", "S-02-配电图.pdf")), uploaded[2]["OLD_CONTENT"]);
                Assert.Equal(DBNull.Value, uploaded[2]["CURRENT_CONTENT"]);
            }
        }

        [Fact]
        public void AnOrderWithoutHistorySaysSoAndComparingNothingIsRefused()
        {
            using (var server = new WebServiceFixture())
            {
                server.Sql("INSERT INTO PM_DESIGN (DESIGN_ID, PROJECT_ID, DJ_NO) VALUES (1, 1, 'D001'), (2, 1, 'D002')");
                OpenInOrder(Drawing(0, "S-01", "总平面图"), "A.dwg");
                using (var dialogs = new Dialogs()
                    .OnMessage("该单据没有历史版本！")
                    .On<DwgCompareForm>(f => { Dialogs.Click(f, "button_CompareDwg"); f.Close(); })
                    .OnMessage("图纸比较的表格中没有数据！"))
                {
                    HostSession.Run("TZBJ");
                    Assert.True(dialogs.Done);
                }
                Assert.False(Directory.Exists(Path.Combine(order, "图纸比较(当前DWG)")));
            }
        }

        /// <summary>Closes every open drawing without saving (earlier tests leave drawings whose folders are gone).</summary>
        /// <summary>A drawing with an A3 frame sheet at (x, 0) holding 图号 and 说明内容, and a line from (l, l) for each l.</summary>
        private static Database Drawing(double x, string tuHao, string shuoMing, params double[] lines)
        {
            var db = new Database(true, false);
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                foreach (string layer in new[] { "标准图框", "标准图框-外图框" })
                    ((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = layer });
                var block = new BlockTableRecord { Name = "A3" };
                ((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(block);
                var outline = new Polyline { Closed = true, Layer = "标准图框-外图框" };
                foreach (var p in new[] { new Point2d(0, 0), new Point2d(420, 0), new Point2d(420, 297), new Point2d(0, 297) })
                    outline.AddVertexAt(outline.NumberOfVertices, p, 0, 0, 0);
                block.AppendEntity(outline);
                var sheet = new BlockReference(new Point3d(x, 0, 0), block.ObjectId) { Layer = "标准图框" };
                AddEntity(trans, db, sheet);
                foreach (var tag in new[] { new[] { "图号", tuHao }, new[] { "说明内容", shuoMing } })
                    sheet.AttributeCollection.AppendAttribute(new AttributeReference { Tag = tag[0], TextString = tag[1], Position = new Point3d(x + 300, 20, 0) });
                foreach (double l in lines) AddEntity(trans, db, new Line(new Point3d(l, l, 0), new Point3d(l + 100, l, 0)));
                trans.Commit();
            }
            return db;
        }

        private static void AddEntity(Transaction trans, Database db, Entity entity) =>
            ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(entity);

        private static Entity[] SpaceEntities(Transaction trans, Database db) =>
            ((BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead)).Cast<ObjectId>()
                .Select(id => (Entity)trans.GetObject(id, OpenMode.ForWrite)).ToArray();

        /// <summary>The drawing file's contents, as the server stores them.</summary>
        private static byte[] Bytes(Database db)
        {
            string path = Path.GetTempFileName();
            db.SaveAs(path, DwgVersion.Current);
            byte[] bytes = File.ReadAllBytes(path);
            File.Delete(path);
            return bytes;
        }

        /// <summary>The colours of the model space of a drawing file: block references followed by their attributes, and lines.</summary>
        private static string[] Colours(string path)
        {
            using (var db = new Database(false, true))
            {
                db.ReadDwgFile(path, FileShare.Read, true, null);
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    return SpaceEntities(trans, db).SelectMany(e => e is BlockReference br
                            ? new[] { "INSERT " + e.Color }.Concat(br.AttributeCollection.Cast<ObjectId>().Select(id => "ATTRIB " + ((Entity)trans.GetObject(id, OpenMode.ForRead)).Color))
                            : new[] { "LINE " + ((Line)e).StartPoint + " " + e.Color })
                        .ToArray();
                }
            }
        }

        private static string[] Rows(Form form, string grid, params string[] columns) =>
            Dialogs.Find<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", columns.Select(c => Convert.ToString(r.Cells[c].Value)))).ToArray();
    }
}
