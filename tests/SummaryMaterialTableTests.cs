/*
 * Drives the CLQC and 编辑材料清册(Cylaria) commands through their forms, against a drawing opened in
 * the order folder and a local web service seeded with one unit and two catalogue materials. Each
 * test queues the forms and messages it expects in Dialogs and runs host commands. It then checks
 * the captured grid rows, the summary sheet block references written to the drawing and, for
 * uploads, the server's PM_MATERIAL_BILL table. Helpers bind materials to entities, append
 * entities to the current space and read the sheets back ordered by X.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace PowerPlugin.Tests
{
    /// <summary>CLQC and BJCLQC on a drawing in an order folder, with catalogue rows on the test's server.</summary>
    public class SummaryMaterialTableTests : OrderFolderTests
    {
        /// <summary>
        /// The grid columns Rows compares unless every cell is asked for. Their order matches the
        /// column numbers 1 to 6 in the sheet tags, so a grid row can be matched against tags
        /// "row-column".
        /// </summary>
        private static readonly string[] Shown = { "my_m_code", "my_m_name", "my_m_desc", "my_m_unit_name", "my_count", "my_m_remark" };
        /// <summary>
        /// Field initializers run before the base constructor, so the server and its rewritten
        /// WebServiceXml.xml exist before the order folder is made.
        /// </summary>
        private readonly WebServiceFixture server = new WebServiceFixture();
        /// <summary>
        /// The drawing open in the host, as returned by OpenInOrder, rather than the new Database
        /// built in the constructor; entities are added here and sheets are read from here.
        /// </summary>
        private readonly Database db;

        public SummaryMaterialTableTests()
        {
            // The seventh value of both materials below is 1, matching this unit's id, and every
            // counted row shows 米.
            server.Sql("INSERT INTO mm_unit VALUES (1, '米', -1)");
            // The search form picks materials by C1 and C2, while the grid's my_m_code column
            // shows E1 and E2; C1 has the remark 架空 and C2 an empty one.
            server.Sql("INSERT INTO mm_material VALUES (1, 'C1', '电缆', 'YJV-3x95', 'E1', '铜芯', 1, '架空', -1), (2, 'C2', '钢管', 'DN50', 'E2', '镀锌', 1, '', -1)");
            db = OpenInOrder(new Database(true, false), "材料.dwg");
        }

        /// <summary>
        /// The server is disposed first, so WebServiceXml.xml is restored before the base deletes
        /// the work folder and restores WorkSpaceSet.xml.
        /// </summary>
        public override void Dispose()
        {
            server.Dispose();
            base.Dispose();
        }

        [Fact]
        public void ClqcCountsBoundMaterialsRefusesAnEmptyOutputAndReplacesItsSheets()
        {
            // Two lines of length 10 are bound to C1 together, and one polyline of 10 + 5.5 = 15.5
            // is bound to C2; the expected counts are 2 for C1 and 15 for C2.
            ObjectId line1 = Add(new Line(Point3d.Origin, new Point3d(10, 0, 0)));
            ObjectId line2 = Add(new Line(Point3d.Origin, new Point3d(0, 10, 0)));
            var pline = new Polyline();
            pline.AddVertexAt(0, new Point2d(0, 0), 0, 0, 0);
            pline.AddVertexAt(1, new Point2d(10, 0), 0, 0, 0);
            pline.AddVertexAt(2, new Point2d(10, 5.5), 0, 0, 0);
            ObjectId polyline = Add(pline);
            // The SELECT line preselects both lines before PLBDWL; BDWL takes the polyline's
            // handle as its answer.
            Bind("C1", "SELECT " + line1.Handle + " " + line2.Handle, "PLBDWL");
            Bind("C2", "BDWL", polyline.Handle.ToString());

            string[] counted = null, printed = null;
            // The first form has nothing loaded, so Output must raise the empty-data message. The
            // next form handler loads the drawing's bindings, pads the grid with 60 major rows to
            // 62 rows and outputs twice.
            using (var dialogs = new Dialogs()
                .On<SummaryMaterialTableForm>(f => Dialogs.Click(f, "button_OutPut"))
                .OnMessage("没有要输出的材料清册数据")
                .On<SummaryMaterialTableForm>(f =>
                {
                    Dialogs.Click(f, "button_LoadDwg");
                    counted = Rows(Grid(f));
                    for (int i = 0; i < 60; i++) Dialogs.Click(f, "button_InsertMajorRow");
                    printed = Rows(Grid(f));
                    Dialogs.Click(f, "button_OutPut");
                    Dialogs.Click(f, "button_OutPut");
                    f.Close();
                }))
            {
                // The two points answer the placement prompts of the outputs that have rows.
                HostSession.Run("CLQC", "0,0", "1000,0");
                Assert.True(dialogs.Done);
            }
            Assert.Equal(new[] { "E2|钢管|DN50|米|15|", "E1|电缆|YJV-3x95|米|2|架空" }, counted);

            var sheets = Sheets(db);
            // 62 rows need two sheets of 61 rows, the second placed 470 to the right of the first.
            // No sheet is left at 0, so the later output replaced the earlier output's sheets.
            Assert.Equal(new[] { 1000.0, 1470.0 }, sheets.Select(s => s.Position.X));
            Assert.Equal(62, printed.Length);
            // Row i lands on sheet i / 61 under tag row i % 61 + 1. For example, row 60 is tag
            // 61-c on the first sheet, and row 61 is tag 1-c on the second.
            Assert.Equal(printed, Enumerable.Range(0, 62).Select(i => string.Join("|", Enumerable.Range(1, 6).Select(c => sheets[i / 61].Tags[(i % 61 + 1) + "-" + c]))));
            // The second sheet holds only one row, so its row 2 stays blank.
            Assert.Equal("", sheets[1].Tags["2-1"]);
        }

        [Fact]
        public void ClqcUploadsTheBillLoadsItBackAndDeletesARowFromTheDatabase()
        {
            string[] added = null, loaded = null, kept = null;
            using (var dialogs = new Dialogs()
                .On<SummaryMaterialTableForm>(f =>
                {
                    // The picks are C1, C2 and then C1 again. The third append duplicates C1 and
                    // is refused with 不能添加重复的物料, which leaves two rows.
                    Dialogs.Click(f, "button_AppendMaterial");
                    Dialogs.Click(f, "button_InsertMaterial");
                    Dialogs.Click(f, "button_AppendMaterial");
                    // Every cell is read, hidden ones included, so the reload from the server is
                    // compared column for column.
                    added = Rows(Grid(f), true);
                    Dialogs.Click(f, "button_Upload");
                    Dialogs.Click(f, "button_LoadDatabase");
                    loaded = Rows(Grid(f), true);
                    // Selecting the E2 row by its displayed code makes it the row that Delete
                    // removes.
                    Grid(f).CurrentCell = Grid(f).Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["my_m_code"].Value == "E2").Cells[0];
                    Dialogs.Click(f, "button_DeleteRow");
                    kept = Rows(Grid(f));
                    f.Close();
                })
                .On<MaterialSearchingForm>(f => MaterialBandingTests.Pick(f, "单料", "C1"))
                .On<MaterialSearchingForm>(f => MaterialBandingTests.Pick(f, "单料", "C2"))
                .On<MaterialSearchingForm>(f => MaterialBandingTests.Pick(f, "单料", "C1"))
                .OnMessage("不能添加重复的物料")
                .OnMessage("入库成功"))
            {
                HostSession.Run("CLQC");
                Assert.True(dialogs.Done);
            }
            Assert.Equal(2, added.Length);
            // The rows are compared sorted, so only the set of rows has to match.
            Assert.Equal(added.OrderBy(r => r), loaded.OrderBy(r => r));
            Assert.Equal(new[] { "E1|电缆|YJV-3x95|米|1|架空" }, kept);
            // The bill's order fields come from the folder name D001_P001_Z001_测试工程 split at its
            // underscores. Only C1 is left on the server, so the row delete also reached the
            // database.
            Assert.Equal("C1|D001|P001|Z001|测试工程", string.Join("|", server.Query("SELECT M_CODE, DJ_NO, PROJECT_NO, PROJECT_CODE, PROJECT_NAME FROM PM_MATERIAL_BILL").Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void BjclqcWritesEditedAndInsertedRowsBackAndRefusesOtherBlocks()
        {
            using (var dialogs = new Dialogs().On<SummaryMaterialTableForm>(f =>
            {
                // Two major rows give the sheet some content, and one Output at 0,0 writes a
                // single sheet.
                Dialogs.Click(f, "button_InsertMajorRow");
                Dialogs.Click(f, "button_InsertMajorRow");
                Dialogs.Click(f, "button_OutPut");
                f.Close();
            }))
            {
                HostSession.Run("CLQC", "0,0");
                Assert.True(dialogs.Done);
            }
            ObjectId sheet = Sheets(db).Single().Id;
            ObjectId other;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // This is a second reference to the same block, but without the SummaryTable
                // XData, so the edit command must refuse it.
                var reference = new BlockReference(Point3d.Origin, ((BlockReference)trans.GetObject(sheet, OpenMode.ForRead)).BlockTableRecord);
                other = ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(reference);
                trans.Commit();
            }
            using (var dialogs = new Dialogs().OnMessage("请选择一个材料清册"))
            {
                HostSession.Run("SELECT " + other.Handle, "编辑材料清册(Cylaria)");
                Assert.True(dialogs.Done);
            }

            int rows = 0;
            using (var dialogs = new Dialogs().On<EditSummaryTableForm>(f =>
            {
                DataGridView grid = Dialogs.Find<DataGridView>(f, "dataGridView_SummaryTable");
                // The edit grid is expected to hold 61 rows, the row count of one sheet.
                rows = grid.Rows.Count;
                grid.Rows[0].Cells["my_m_name"].Value = "电缆";
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // With row 0 current, the blank row appears below it (tag row 2, empty count) and
                // the second major row moves to tag row 3. The copy is of row 0, whose edited name
                // shows up again at tag row 4 after pasting on grid row 3.
                Dialogs.Click(f, "button_InsertRow");
                Dialogs.Click(f, "button_CopyRow");
                grid.CurrentCell = grid.Rows[3].Cells[0];
                Dialogs.Click(f, "button_PasteRow");
                Dialogs.Click(f, "button_Ok");
            }))
            {
                HostSession.Run("SELECT " + sheet.Handle, "编辑材料清册(Cylaria)");
                Assert.True(dialogs.Done);
            }
            Assert.Equal(61, rows);
            var tags = Sheets(db).Single().Tags;
            // double.Parse makes the pasted count compare as the number 1, whatever its text form.
            Assert.Equal(new[] { "电缆", "1", "", "1", "电缆|1" }, new[] { tags["1-2"], tags["1-5"], tags["2-5"], tags["3-5"], tags["4-2"] + "|" + double.Parse(tags["4-5"]) });
        }

        /// <summary>Runs a binding command that appends the catalogue material with this code.</summary>
        private static void Bind(string code, params string[] lines)
        {
            // The binding form appends the picked catalogue material and confirms it; the search
            // form picks the material with this code under 单料.
            using (var dialogs = new Dialogs()
                .On<EntityMaterialBandingForm>(f => { Dialogs.Click(f, "button_AppendMaterial"); Dialogs.Click(f, "button_Ok"); })
                .On<MaterialSearchingForm>(f => MaterialBandingTests.Pick(f, "单料", code)))
            {
                HostSession.Run(lines);
                Assert.True(dialogs.Done);
            }
        }

        /// <summary>
        /// Appends the entity to the open drawing's current space and commits at once, so the
        /// returned id and handle can be used in the command lines that follow.
        /// </summary>
        private ObjectId Add(Entity entity)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ObjectId id = ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(entity);
                trans.Commit();
                return id;
            }
        }

        private static DataGridView Grid(Form f) => Dialogs.Find<DataGridView>(f, "dataGridView_SummaryTable");

        /// <summary>The grid's rows: the six shown cells, or every cell.</summary>
        private static string[] Rows(DataGridView grid, bool all = false) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>()
                .Where(c => all || Shown.Contains(c.OwningColumn.Name)).Select(c => Convert.ToString(c.Value)))).ToArray();

        /// <summary>The summary sheets in model space (block 材料汇总表A3横 on layer 材料汇总表, flagged SummaryTable) by position: their ids, positions and tag values.</summary>
        private static List<(ObjectId Id, Point3d Position, Dictionary<string, string> Tags)> Sheets(Database db)
        {
            // The XData array's first value is the application name, so index 1 holds the flag.
            // Ordering by X makes index 0 the leftmost sheet, which matches the i / 61 sheet
            // indexing in the tests.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                return ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => trans.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>()
                    .Where(br => br.Name == "材料汇总表A3横" && br.Layer == "材料汇总表" && (string)br.GetXDataForApplication("CylariaXData").AsArray()[1].Value == "SummaryTable")
                    .OrderBy(br => br.Position.X)
                    .Select(br => (br.ObjectId, br.Position, br.AttributeCollection.Cast<ObjectId>()
                        .Select(a => (AttributeReference)trans.GetObject(a, OpenMode.ForRead)).ToDictionary(a => a.Tag, a => a.TextString)))
                    .ToList();
            }
        }
    }
}
