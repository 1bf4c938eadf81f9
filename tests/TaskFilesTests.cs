/*
 * Drives the RWWJ task-file form on a design drawing saved into the order folder, with a local web
 * service holding the order's rows. Each test builds A.dwg through SaveDesignDrawing and AddSheet,
 * then runs RWWJ with the form's clicks queued in Dialogs. It checks the grids' file names, the
 * files written under DWG分割图 and PDF分割图, the form caption and the server's PRINT_FLAG. Contents
 * and PlotWindow read the produced drawings and PDFs back. Drawings are closed before and after
 * each test, so none stays open from an earlier one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.TaskListFileForm;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace PowerPlugin.Tests
{
    /// <summary>RWWJ on the design drawing of an order folder in a temporary work folder.</summary>
    public class TaskFilesTests : OrderFolderTests
    {
        public TaskFilesTests()
        {
            // The base constructor has already made the order folder; closing here discards
            // drawings that earlier tests left open.
            CloseDocuments();
        }

        public override void Dispose()
        {
            // Drawings are closed before the base deletes the work folder that holds their files.
            CloseDocuments();
            base.Dispose();
        }

        [Fact]
        public void RwwjSplitsAndPlotsEachFrameSheetAndListAndTheOrderIsPrinted()
        {
            using (var server = new WebServiceFixture())
            {
                // The order head matches the folder's D001, P001, Z001 and 测试工程, and the caption
                // is expected to report the order as present on the server.
                server.Sql("INSERT INTO snsj_ps_sj_head VALUES (?, ?, ?, ?)", "D001", "P001", "Z001", "测试工程");
                server.Sql("INSERT INTO PM_DESIGN (DJ_NO) VALUES (?)", "D001");
                string list = null;
                // The two 420×297 frames at x 0 and 500 share one block. The 210×297 drawing list
                // at 1500 has empty 图号 and 说明内容, so its expected name is built from 图纸目录- and its
                // reference id.
                SaveDesignDrawing("A.dwg", (db, trans) =>
                {
                    AddSheet(trans, db, 0, "标准图框", "DrawingFrame", "TkOuterPolyline", 420, 297, "S-01", "总平面图");
                    AddSheet(trans, db, 500, "标准图框", "DrawingFrame", "TkOuterPolyline", 420, 297, "S-02", "配电图");
                    // The summary sheet is turned half round, to (1000,-297)-(1420,0).
                    ((BlockReference)trans.GetObject(AddSheet(trans, db, 1420, "材料汇总表", "SummaryTable", "TkOuterPolyline", 420, 297, "M-01", "材料清册"), OpenMode.ForWrite)).Rotation = Math.PI;
                    list = "图纸目录-" + AddSheet(trans, db, 1500, "图纸目录", "DrawingList", "DrawingListOuterPolyline", 210, 297, "", "");
                    // Each line lies inside one frame: x 10 to 110 in the frame spanning 0 to 420,
                    // and x 510 to 610 in the frame spanning 500 to 920, so each split frame
                    // drawing takes exactly one line.
                    foreach (double x in new[] { 10.0, 510.0 }) AddEntity(trans, db, new Line(new Point3d(x, 10, 0), new Point3d(x + 100, 100, 0)));
                });

                string caption = null;
                string[] split = null, plotted = null;
                using (var dialogs = new Dialogs().On<TaskFileForm>(f =>
                {
                    caption = f.Text;
                    // Split runs before Plot, and both grids list one file per sheet.
                    Dialogs.Click(f, "button_SplitDwg");
                    split = Column(f, "dataGridView_DwgSplitFiles", "my_SplitFileName");
                    Dialogs.Click(f, "button_PlotPdf");
                    plotted = Column(f, "dataGridView_PdfSplitFiles", "my_SplitFileName");
                    f.Close();
                }))
                {
                    HostSession.Run("RWWJ");
                    Assert.True(dialogs.Done);
                }
                Assert.Contains("服务器上有该单据", caption);
                // Names are 图号-说明内容 for each sheet, except the list, whose tags are empty.
                string[] names = { "S-01-总平面图", "S-02-配电图", "M-01-材料清册", list };
                Assert.Equal(names.Select(n => n + ".dwg").OrderBy(n => n), split.OrderBy(n => n));
                Assert.Equal(names.Select(n => n + ".pdf").OrderBy(n => n), plotted.OrderBy(n => n));

                // Split files go to DWG分割图, under a folder named after the design drawing A.
                string splitFolder = Path.Combine(order, "DWG分割图", "A");
                Assert.Equal(new[] { "INSERT 标准图框", "LINE (10,10,0)" }, Contents(Path.Combine(splitFolder, "S-01-总平面图.dwg")));
                Assert.Equal(new[] { "INSERT 标准图框", "LINE (510,10,0)" }, Contents(Path.Combine(splitFolder, "S-02-配电图.dwg")));
                // The summary and list files hold only their own reference, because no line falls
                // inside them.
                Assert.Equal(new[] { "INSERT 材料汇总表" }, Contents(Path.Combine(splitFolder, "M-01-材料清册.dwg")));
                Assert.Equal(new[] { "INSERT 图纸目录" }, Contents(Path.Combine(splitFolder, list + ".dwg")));
                // The 210×297 list is plotted on A4 media.
                Assert.Contains(@"Media: ISO_full_bleed_A4_\(210.00_x_297.00_MM\)", File.ReadAllText(Path.Combine(order, "PDF分割图", "A", list + ".pdf")));
                // Rotating by π about (1420, 0) maps the outline corner (420, 297) to (1000,
                // -297), so the window runs left and down from the insertion point.
                Assert.Equal(new[] { 1000.0, -297, 1420, 0 }, PlotWindow(Path.Combine(order, "PDF分割图", "A", "M-01-材料清册.pdf")));
                // A successful plot of every sheet sets PRINT_FLAG to -1.
                Assert.Equal(-1L, server.Query("SELECT PRINT_FLAG FROM PM_DESIGN WHERE DJ_NO = ?", "D001").Rows[0][0]);
            }
        }

        [Fact]
        public void PlotStopsWithAMessageAtAFrameWithoutMediaAndTheOrderStaysUnprinted()
        {
            using (var server = new WebServiceFixture())
            {
                // There is no order head row here, only the PM_DESIGN row whose flag must stay 0.
                server.Sql("INSERT INTO PM_DESIGN (DJ_NO) VALUES (?)", "D001");
                // A single 100×100 frame, a size the plot refuses with a message that names it.
                SaveDesignDrawing("A.dwg", (db, trans) => AddSheet(trans, db, 0, "标准图框", "DrawingFrame", "TkOuterPolyline", 100, 100, "S-01", "总平面图"));
                using (var dialogs = new Dialogs()
                    .On<TaskFileForm>(f => { Dialogs.Click(f, "button_PlotPdf"); f.Close(); })
                    .OnMessage("不能打印该大小的图框：100×100"))
                {
                    HostSession.Run("RWWJ");
                    Assert.True(dialogs.Done);
                }
                // No PDF is written anywhere under PDF分割图 for the refused frame.
                Assert.Empty(Directory.GetFiles(Path.Combine(order, "PDF分割图"), "*", SearchOption.AllDirectories));
                Assert.Equal(0L, server.Query("SELECT PRINT_FLAG FROM PM_DESIGN WHERE DJ_NO = ?", "D001").Rows[0][0]);
            }
        }

        [Fact]
        public void NewAddsAnEmptyDrawingRemoveDeletesItWithItsSplitFolderAndDxfDownloadWritesTheServersFiles()
        {
            using (var server = new WebServiceFixture())
            {
                // One DXF file row for the order, with three bytes of content that the download
                // must write unchanged.
                server.Sql("INSERT INTO DJ_FILE (DJ_NO, FILE_KIND, FILE_PATH, FILE_NAME, FILE_CONTENT) VALUES (?, 'DXF', ?, ?, ?)",
                    "D001", "/dxf/1.dxf", "修改.dxf", new byte[] { 1, 2, 3 });
                SaveDesignDrawing("A.dwg", (db, trans) => { });
                // A split folder for B is made in advance with a file in it, so the test can show
                // that Remove deletes the split folder of the drawing it removes.
                string splitOfB = Path.Combine(order, "DWG分割图", "B");
                Directory.CreateDirectory(splitOfB);
                File.WriteAllText(Path.Combine(splitOfB, "S-01-总平面图.dwg"), "");

                string caption = null;
                string[] afterNew = null, afterRemove = null, splitAfterRemove = null, dxf = null;
                bool newIsDrawing = false;
                using (var dialogs = new Dialogs().On<TaskFileForm>(f =>
                {
                    caption = f.Text;
                    // New takes its file name from this text box and adds B.dwg.
                    Dialogs.Find<TextBox>(f, "textBox_NewFileName").Text = "B";
                    Dialogs.Click(f, "button_NewDwg");
                    afterNew = Column(f, "dataGridView_DwgDesignFiles", "my_DesignFileName");
                    // Read while the form is still open: the new drawing's model space is expected
                    // to be empty.
                    newIsDrawing = Contents(Path.Combine(order, "B.dwg")).Length == 0;
                    DataGridView design = Dialogs.Find<DataGridView>(f, "dataGridView_DwgDesignFiles");
                    // Selecting B.dwg's row makes it the one that Remove deletes.
                    design.CurrentCell = design.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["my_DesignFileName"].Value == "B.dwg").Cells[0];
                    Dialogs.Click(f, "button_RemoveDwg");
                    afterRemove = Column(f, "dataGridView_DwgDesignFiles", "my_DesignFileName");
                    splitAfterRemove = Column(f, "dataGridView_DwgSplitFiles", "my_SplitFileName");
                    Dialogs.Click(f, "button_DownloadDxf");
                    dxf = Column(f, "dataGridView_DxfFiles", "my_DesignFileName");
                    f.Close();
                }))
                {
                    HostSession.Run("RWWJ");
                    Assert.True(dialogs.Done);
                }
                // There is no order head row, so the caption reports the order as not found on the
                // server.
                Assert.Contains("服务器上没有该单据", caption);
                Assert.Equal(new[] { "A.dwg", "B.dwg" }, afterNew.OrderBy(n => n));
                Assert.True(newIsDrawing);
                Assert.Equal(new[] { "A.dwg" }, afterRemove);
                Assert.Empty(splitAfterRemove);
                Assert.False(File.Exists(Path.Combine(order, "B.dwg")));
                Assert.False(Directory.Exists(splitOfB));
                Assert.Equal(new[] { "修改.dxf" }, dxf);
                // The file lands in the order folder under FILE_NAME, with the bytes stored on the
                // server.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(order, "修改.dxf")));
            }
        }

        /// <summary>Closes every open drawing without saving (earlier tests leave drawings whose folders are gone).</summary>
        /// <summary>Saves a design drawing into the order folder, with the regapp and layers the sheets use, and opens it in the host.</summary>
        private void SaveDesignDrawing(string name, Action<Database, Transaction> draw)
        {
            // Database(true, false) builds a default drawing with no document; it is opened in the
            // host only after saving.
            var db = new Database(true, false);
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ((RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForWrite)).Add(new RegAppTableRecord { Name = "CylariaXData" });
                foreach (string layer in new[] { "标准图框", "材料汇总表", "图纸目录" })
                    ((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = layer });
                draw(db, trans);
                trans.Commit();
            }
            OpenInOrder(db, name);
        }

        /// <summary>
        /// A sheet at (x, 0): a block reference on the layer, flagged, holding 图号 and 说明内容, whose block has its
        /// width × height outline polyline flagged as the outline. Returns the reference's id.
        /// </summary>
        private static ObjectId AddSheet(Transaction trans, Database db, double x, string layer, string flag, string outlineFlag, double width, double height, string tuHao, string shuoMing)
        {
            var blocks = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
            // The block name joins layer, width, "x" and height, for example 标准图框420x297, so both
            // standard frames reuse one block.
            string blockName = layer + width + "x" + height;
            if (!blocks.Has(blockName))
            {
                var block = new BlockTableRecord { Name = blockName };
                blocks.Add(block);
                var outline = new Polyline { Closed = true };
                // Each vertex is inserted at the current vertex count, so the outline keeps the
                // order (0,0), (w,0), (w,h), (0,h).
                foreach (var p in new[] { new Point2d(0, 0), new Point2d(width, 0), new Point2d(width, height), new Point2d(0, height) })
                    outline.AddVertexAt(outline.NumberOfVertices, p, 0, 0, 0);
                block.AppendEntity(outline);
                // The outline flag is the second XData value, the slot that sheet readers take at
                // index 1.
                outline.XData = new ResultBuffer(new TypedValue(1001, "CylariaXData"), new TypedValue(1000, outlineFlag));
            }
            var sheet = new BlockReference(new Point3d(x, 0, 0), blocks[blockName]) { Layer = layer };
            // The reference is put into the current space before its XData and attributes are set,
            // since attributes can only be appended to a reference in a database.
            ObjectId id = AddEntity(trans, db, sheet);
            sheet.XData = new ResultBuffer(new TypedValue(1001, "CylariaXData"), new TypedValue(1000, flag));
            foreach (var tag in new[] { new[] { "图号", tuHao }, new[] { "说明内容", shuoMing } })
                sheet.AttributeCollection.AppendAttribute(new AttributeReference { Tag = tag[0], TextString = tag[1], Position = new Point3d(x + 300, 20, 0) });
            return id;
        }

        private static ObjectId AddEntity(Transaction trans, Database db, Entity entity) =>
            ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(entity);

        /// <summary>The model space of a drawing file: "INSERT layer" for block references, "LINE start" for lines.</summary>
        private static string[] Contents(string path)
        {
            // Database(false, true) starts empty and without a document, ready for ReadDwgFile,
            // and is disposed when done.
            using (var db = new Database(false, true))
            {
                db.ReadDwgFile(path, FileShare.Read, true, null);
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    return ((BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead)).Cast<ObjectId>()
                        .Select(id => trans.GetObject(id, OpenMode.ForRead))
                        .Select(e => e is BlockReference br ? "INSERT " + br.Layer : e is Line line ? "LINE " + line.StartPoint : e.GetType().Name)
                        .ToArray();
                }
            }
        }

        /// <summary>
        /// Values pass through Convert.ToString, so an empty cell gives an empty string.
        /// </summary>
        private static string[] Column(Form form, string grid, string column) =>
            Dialogs.Find<DataGridView>(form, grid).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
    }
}
