/*
 * Tests the TZML command from start to finish. Design drawings saved into the order folder fill
 * the file grid, the rows generated from them are output as sheet blocks in model space, and
 * running the command again reads those sheets back into the form. Each run scripts the form with
 * Dialogs handlers that are registered before HostSession.Run, so the timer is already polling
 * when the form opens. Values are captured inside the handlers and asserted after Run returns. The
 * database is then checked from outside the command through Rows and Sheets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace PowerPlugin.Tests
{
    /// <summary>TZML on a drawing in an order folder of a temporary work folder.</summary>
    public class DrawingListTests : OrderFolderTests
    {
        [Fact]
        public void TzmlGeneratesRowsFromTheDesignDrawingsWritesOneSheetAndReadsItBack()
        {
            // Two frames with different 图号, 说明内容 and 版本号 give two rows; the grid order is not
            // relied on, so the rows are sorted before they are compared.
            SaveDesignDrawing("A.dwg", "S-01", "总平面图", "A");
            SaveDesignDrawing("B.dwg", "S-02", "电气主接线图", "B");
            // db is the database that Sheets reads later to find what the command wrote.
            Database db = OpenInOrder(new Database(true, false), "目录.dwg");

            // The handler fills these and the test body asserts them once Run has returned.
            int files = 0;
            string[] generated = null;
            using (var dialogs = new Dialogs().On<DrawingListForm>(f =>
            {
                // The file grid is read before generation: two rows means both saved drawings were
                // listed.
                files = Dialogs.Find<DataGridView>(f, "dataGridView_FileList").Rows.Count;
                Dialogs.Click(f, "button_Generate");
                // Each row becomes its cell values joined by '|', e.g. S-01|总平面图|1|A.
                generated = Rows(Dialogs.Find<DataGridView>(f, "dataGridView_DrawingList"));
                // The volume fields are set after generation; they come back on the sheet's 第?卷
                // and 卷册名称1 tags.
                Dialogs.Find<TextBox>(f, "textBox_DiJuan").Text = "3";
                Dialogs.Find<TextBox>(f, "textBox_JuanCeMingCheng1").Text = "施工图";
                Dialogs.Click(f, "button_OutPut");
            }))
            {
                // The second typed line answers the insertion-point prompt, so the first sheet
                // lands at (10,20,0).
                HostSession.Run("TZML", "10,20");
                // Done is true only once every queued handler has found its form.
                Assert.True(dialogs.Done);
            }
            Assert.Equal(2, files);
            Assert.Equal(new[] { "S-01|总平面图|1|A", "S-02|电气主接线图|1|B" }, generated.OrderBy(r => r));

            // Two rows fit on one sheet, so exactly one sheet block is expected.
            var sheet = Assert.Single(Sheets(db));
            Assert.Equal(new Point3d(10, 20, 0), sheet.Key);
            var tags = sheet.Value;
            // 第?页 and 共?页 both read 1, meaning page one of one.
            Assert.Equal(new[] { "测试工程", "3", "施工图", DateTime.Now.ToString("yyyy"), "1", "1" },
                new[] { tags["图纸目录"], tags["第?卷"], tags["卷册名称1"], tags["年"], tags["第?页"], tags["共?页"] });
            // Sheet cells are tags r-c, with row r from 1 and column c from 1 to 5. Column 1 holds
            // the row number and columns 2 to 5 hold the four generated fields. For example, 1-1
            // to 1-5 read 1|S-01|总平面图|1|A, which is the first generated row prefixed by its index.
            Assert.Equal(generated.Select((r, i) => (i + 1) + "|" + r),
                Enumerable.Range(1, 2).Select(r => string.Join("|", Enumerable.Range(1, 5).Select(c => tags[r + "-" + c]))));
            // Row 3 exists on the sheet but holds an empty value, because only two rows were
            // output.
            Assert.Equal("", tags["3-2"]);

            string[] loaded = null, pasted = null;
            string diJuan = null, mingCheng = null;
            using (var dialogs = new Dialogs().On<DrawingListForm>(f =>
            {
                DataGridView grid = Dialogs.Find<DataGridView>(f, "dataGridView_DrawingList");
                // loaded is compared with generated in order, so reading the sheet back keeps the
                // order in which the rows were output.
                loaded = Rows(grid);
                // These are read from form properties, not from the text boxes, and carry the
                // values restored from the sheet tags.
                diJuan = f.Di_Juan;
                mingCheng = f.JuanCeMingCheng1;
                // Copy with row 0 current, then paste with row 1 current: row 1 becomes a copy of
                // row 0, so both rows must equal loaded[0].
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Dialogs.Click(f, "button_CopyRow");
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Dialogs.Click(f, "button_PasteRow");
                pasted = Rows(grid);
                // The form is closed without output, so the sheet written by the first run is left
                // as it was.
                f.Close();
            }))
            {
                HostSession.Run("TZML");
                Assert.True(dialogs.Done);
            }
            Assert.Equal(generated, loaded);
            Assert.Equal(new[] { "3", "施工图" }, new[] { diJuan, mingCheng });
            Assert.Equal(new[] { loaded[0], loaded[0] }, pasted);
        }

        [Fact]
        public void OutputRefusesAnEmptyListAndPagesTwentySixRowsOnTwoSheets()
        {
            // Output on an empty list shows the message and leaves the form open, which is why the
            // third handler closes a second DrawingListForm.
            Database db = OpenInOrder(new Database(true, false), "目录.dwg");
            using (var dialogs = new Dialogs()
                .On<DrawingListForm>(f => Dialogs.Click(f, "button_OutPut"))
                .OnMessage("没有要输出的图纸目录数据")
                .On<DrawingListForm>(f => f.Close()))
            {
                HostSession.Run("TZML");
                Assert.True(dialogs.Done);
            }
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // The refusal leaves no trace: no sheet block definition, no 图纸目录 layer and
                // nothing in the current space.
                Assert.False(((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead)).Has("图纸目录A4竖"));
                Assert.False(((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead)).Has("图纸目录"));
                Assert.Empty((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForRead));
            }

            using (var dialogs = new Dialogs().On<DrawingListForm>(f =>
            {
                // Twenty-six rows overflow one sheet, which holds 25 rows here: 25-1 is the last
                // cell of sheet 1, and row 26 starts sheet 2 at 1-1.
                for (int i = 0; i < 26; i++) Dialogs.Click(f, "button_AppendRow");
                Dialogs.Click(f, "button_OutPut");
            }))
            {
                // The first sheet is placed at the origin.
                HostSession.Run("TZML", "0,0");
                Assert.True(dialogs.Done);
            }
            var sheets = Sheets(db);
            // Sheets are ordered by X, and the second sheet is placed 260 units to the right of
            // the first.
            Assert.Equal(new[] { 0.0, 260.0 }, sheets.Select(s => s.Key.X));
            Assert.Equal(new[] { "1/2", "2/2" }, sheets.Select(s => s.Value["第?页"] + "/" + s.Value["共?页"]));
            // Numbering continues across sheets: 25 ends sheet 1, 26 starts sheet 2, and 2-1 is
            // empty because only one row is left over.
            Assert.Equal(new[] { "25", "26", "" }, new[] { sheets[0].Value["25-1"], sheets[1].Value["1-1"], sheets[1].Value["2-1"] });
        }

        /// <summary>A design drawing whose frame (on layer 标准图框, flagged DrawingFrame) holds 图号, 说明内容 and 版本号.</summary>
        private void SaveDesignDrawing(string name, string tuHao, string shuoMing, string banBen)
        {
            // The drawing is built in memory and then saved under the order folder.
            var db = new Database(true, false);
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = "标准图框" });
                ((RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForWrite)).Add(new RegAppTableRecord { Name = "CylariaXData" });
                // The block definition holds no entities; the attributes are added straight to the
                // reference below.
                ObjectId block = ((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(new BlockTableRecord { Name = "图框" });
                var frame = new BlockReference(Point3d.Origin, block) { Layer = "标准图框" };
                ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(frame);
                // The xdata is set after the reference is appended, and its 1001 group names the
                // application registered in the RegAppTable above.
                frame.XData = new ResultBuffer(new TypedValue(1001, "CylariaXData"), new TypedValue(1000, "DrawingFrame"));
                // Each pair is a tag and its text, taken from the method's arguments.
                foreach (var tag in new[] { new[] { "图号", tuHao }, new[] { "说明内容", shuoMing }, new[] { "版本号", banBen } })
                    frame.AttributeCollection.AppendAttribute(new AttributeReference { Tag = tag[0], TextString = tag[1] });
                trans.Commit();
            }
            // Saved in the current DWG version with the given file name.
            db.SaveAs(Path.Combine(order, name), DwgVersion.Current);
        }

        /// <summary>
        /// Convert.ToString turns a null cell into an empty string, so an empty cell shows as
        /// nothing between two '|' separators.
        /// </summary>
        private static string[] Rows(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();

        /// <summary>The drawing-list sheets in model space (block 图纸目录A4竖 on layer 图纸目录, flagged DrawingList) by position: their tags and values.</summary>
        private static List<KeyValuePair<Point3d, Dictionary<string, string>>> Sheets(Database db)
        {
            // Everything is read in one transaction and materialised with ToList before the
            // transaction is disposed. Element 1 of the xdata is the 1000 string that follows the
            // application name. Ordering by X puts the sheets in output order.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                return ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => trans.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>()
                    .Where(br => br.Name == "图纸目录A4竖" && br.Layer == "图纸目录" && (string)br.GetXDataForApplication("CylariaXData").AsArray()[1].Value == "DrawingList")
                    .OrderBy(br => br.Position.X)
                    .Select(br => new KeyValuePair<Point3d, Dictionary<string, string>>(br.Position, br.AttributeCollection.Cast<ObjectId>()
                        .Select(a => (AttributeReference)trans.GetObject(a, OpenMode.ForRead)).ToDictionary(a => a.Tag, a => a.TextString)))
                    .ToList();
            }
        }
    }
}
