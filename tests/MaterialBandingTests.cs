/*
 * Tests binding catalogue materials to drawing objects: BDWL on one object, PLBDWL on a selection,
 * and the search form that supplies the rows. Each test drives them through Dialogs against
 * catalogue rows inserted into its own web service. The constructor adds two lines and a frame
 * reference, flagged DrawingFrame, to a new drawing. A binding is read straight from the object's
 * extension dictionary, where the CylariaBandingMaterialDataTable entry holds one row per
 * material. Bound turns those rows into the same nine-field strings that the form grid shows, so
 * saved, reloaded and displayed bindings compare as equal strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using DataTable = ZwSoft.ZwCAD.DatabaseServices.DataTable;

namespace PowerPlugin.Tests
{
    /// <summary>BDWL, PLBDWL and the catalogue search form, on lines and a frame of a new drawing, with catalogue rows on the test's server.</summary>
    public class MaterialBandingTests : IDisposable
    {
        /// <summary>
        /// C1 as bound: category 单料, id 1, code, name, description, extend code and description,
        /// unit 米, and remark, joined by '|'.
        /// </summary>
        private const string Cable = "单料|1|C1|电缆|YJV-3x95|E1|铜芯|米|架空";
        private readonly WebServiceFixture server = new WebServiceFixture();
        private readonly Database db;
        private readonly ObjectId line1, line2, frame;

        public MaterialBandingTests()
        {
            server.Sql("INSERT INTO mm_unit VALUES (1, '米', -1), (2, '套', -1)");
            // C3, S2 and O2 end in 0 and never appear in the searches below, while the rows ending
            // in -1 do.
            server.Sql("INSERT INTO mm_material VALUES (1, 'C1', '电缆', 'YJV-3x95', 'E1', '铜芯', 1, '架空', -1), " +
                "(2, 'C2', '钢管', 'DN50', 'E2', '镀锌', 1, '', -1), (3, 'C3', '旧电缆', 'VV', 'E3', '', 1, '', 0)");
            server.Sql("INSERT INTO mm_setmaterial VALUES (1, 'S1', '接地套件', '10kV', 2, '', -1), (2, 'S2', '旧套件', '', 2, '', 0)");
            server.Sql("INSERT INTO mm_othermaterial VALUES (1, 'O1', '标识牌', '不锈钢标识牌', 2, '', -1), (2, 'O2', '旧标识牌', '', 2, '', 0)");
            db = HostSession.NewDrawing().Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ((LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForWrite)).Add(new LayerTableRecord { Name = "标准图框" });
                ((RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForWrite)).Add(new RegAppTableRecord { Name = "CylariaXData" });
                ObjectId block = ((BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite)).Add(new BlockTableRecord { Name = "图框" });
                // Lines and frame go into the current space of the new drawing, and their ids are
                // kept for selecting by handle.
                var space = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                line1 = space.AppendEntity(new Line(Point3d.Origin, new Point3d(10, 0, 0)));
                line2 = space.AppendEntity(new Line(Point3d.Origin, new Point3d(0, 10, 0)));
                var frameRef = new BlockReference(Point3d.Origin, block) { Layer = "标准图框" };
                frame = space.AppendEntity(frameRef);
                // Set after AppendEntity, using the application registered above.
                frameRef.XData = new ResultBuffer(new TypedValue(1001, "CylariaXData"), new TypedValue(1000, "DrawingFrame"));
                trans.Commit();
            }
        }

        public void Dispose() { server.Dispose(); }

        [Fact]
        public void BdwlBindsASearchedMaterialThatIsSavedAndShownAgain()
        {
            using (var dialogs = new Dialogs()
                .On<EntityMaterialBandingForm>(f => { Dialogs.Click(f, "button_AppendMaterial"); Dialogs.Click(f, "button_Ok"); })
                .On<MaterialSearchingForm>(f => Pick(f, "单料", "C1")))
            {
                // The first handler's append opens the search form, which the second handler
                // completes before the first clicks Ok.
                HostSession.Run("SELECT " + line1.Handle, "绑定物料(Cylaria)");
                Assert.True(dialogs.Done);
            }
            Assert.Equal(new[] { Cable }, Bound(db, line1));

            string path = Path.Combine(Path.GetTempPath(), "bdwl-" + Guid.NewGuid().ToString("N") + ".dwg");
            try
            {
                HostSession.Run("SAVEAS " + path);
                // Opened without a default drawing or document, so only the saved file's objects
                // are there.
                var saved = new Database(false, true);
                saved.ReadDwgFile(path, FileShare.Read, true, null);
                // The line is found again by its handle, so the binding survives the save and
                // reload.
                Assert.Equal(new[] { Cable }, Bound(saved, saved.GetObjectId(false, line1.Handle, 0)));
            }
            finally
            {
                File.Delete(path);
            }

            string[] shown = null;
            using (var dialogs = new Dialogs().On<EntityMaterialBandingForm>(f =>
            {
                // Reopening shows the existing binding in the grid.
                shown = Rows(Dialogs.Find<DataGridView>(f, "dataGridView_BandingMaterial"));
                // Closed without Ok; the binding is asserted unchanged below.
                f.Close();
            }))
            {
                HostSession.Run("BDWL", line1.Handle.ToString());
                Assert.True(dialogs.Done);
            }
            Assert.Equal(new[] { Cable }, shown);
            Assert.Equal(new[] { Cable }, Bound(db, line1));
        }

        [Fact]
        public void BdwlRefusesAFrameTwoObjectsAndARepeatedMaterial()
        {
            using (var dialogs = new Dialogs().OnMessage("不能绑定图框"))
            {
                HostSession.Run("BDWL", frame.Handle.ToString());
                Assert.True(dialogs.Done);
            }
            using (var dialogs = new Dialogs().OnMessage("不能选择多个实体"))
            {
                // With two objects preselected the command refuses, and nothing is bound.
                HostSession.Run("SELECT " + line1.Handle + " " + line2.Handle, "BDWL");
                Assert.True(dialogs.Done);
            }

            int rows = 0;
            using (var dialogs = new Dialogs()
                .On<EntityMaterialBandingForm>(f =>
                {
                    // The first append adds C1. The second picks C1 and C2, and the repeated C1
                    // brings the message. rows stays 1, so C2 was not added either.
                    Dialogs.Click(f, "button_AppendMaterial");
                    Dialogs.Click(f, "button_AppendMaterial");
                    rows = Dialogs.Find<DataGridView>(f, "dataGridView_BandingMaterial").Rows.Count;
                    Dialogs.Click(f, "button_Ok");
                })
                .On<MaterialSearchingForm>(f => Pick(f, "单料", "C1"))
                .On<MaterialSearchingForm>(f => Pick(f, "单料", "C1", "C2"))
                .OnMessage("不能添加重复的物料"))
            {
                HostSession.Run("BDWL", line1.Handle.ToString());
                Assert.True(dialogs.Done);
            }
            Assert.Equal(1, rows);
            // Neither refused object got a table, and line1 holds only C1.
            Assert.Null(Bound(db, frame));
            Assert.Null(Bound(db, line2));
            Assert.Equal(new[] { Cable }, Bound(db, line1));
        }

        [Fact]
        public void PlbdwlGivesEachSelectedLineItsOwnCopyAndSkipsTheFrame()
        {
            using (var dialogs = new Dialogs()
                .On<EntityMaterialBandingForm>(f => { Dialogs.Click(f, "button_AppendMaterial"); Dialogs.Click(f, "button_Ok"); })
                .On<MaterialSearchingForm>(f => Pick(f, "套料", "S1")))
            {
                // The frame is selected along with the lines but gets no binding.
                HostSession.Run("SELECT " + line1.Handle + " " + line2.Handle + " " + frame.Handle, "批量绑定物料(Cylaria)");
                Assert.True(dialogs.Done);
            }
            // S1 has no extend code or description, and its unit is 套.
            string[] set = { "套料|1|S1|接地套件|10kV|||套|" };
            Assert.Equal(set, Bound(db, line1));
            Assert.Equal(set, Bound(db, line2));
            // Each line has its own DataTable object rather than sharing one.
            Assert.NotEqual(TableId(db, line1), TableId(db, line2));
            Assert.Null(Bound(db, frame));
        }

        [Fact]
        public void SearchReturnsEnabledRowsNarrowedByTheFiltersInEachCategorysColumns()
        {
            var found = new System.Collections.Generic.List<string>();
            using (var dialogs = new Dialogs()
                .On<EntityMaterialBandingForm>(f => { Dialogs.Click(f, "button_AppendMaterial"); f.Close(); })
                .On<MaterialSearchingForm>(f =>
                {
                    found.Add(Search(f, "单料"));
                    // The name filter 钢 keeps only C2 (钢管).
                    Dialogs.Find<TextBox>(f, "textBox_Name").Text = "钢";
                    found.Add(Search(f, "单料"));
                    Dialogs.Find<TextBox>(f, "textBox_Name").Text = "";
                    found.Add(Search(f, "套料"));
                    found.Add(Search(f, "其他物料"));
                    f.Close();
                }))
            {
                HostSession.Run("BDWL", line1.Handle.ToString());
                Assert.True(dialogs.Done);
            }
            // Each entry is the codes found and then the visible columns. Only 单料 shows the extend
            // columns, and 其他物料 lists remark before unit.
            Assert.Equal(new[]
            {
                "C1,C2: my_m_code|my_m_name|my_m_desc|my_m_extend_code|my_m_extend_desc|my_m_unit_name|my_m_remark",
                "C2: my_m_code|my_m_name|my_m_desc|my_m_extend_code|my_m_extend_desc|my_m_unit_name|my_m_remark",
                "S1: my_m_code|my_m_name|my_m_desc|my_m_unit_name|my_m_remark",
                "O1: my_m_code|my_m_name|my_m_desc|my_m_remark|my_m_unit_name",
            }, found);
            Assert.Null(Bound(db, line1));
        }

        /// <summary>Searches the category with the form's filters: the codes found and the columns shown.</summary>
        private static string Search(MaterialSearchingForm f, string category)
        {
            // The category is chosen by setting SelectedItem to its text.
            Dialogs.Find<ComboBox>(f, "comboBox_Category").SelectedItem = category;
            Dialogs.Click(f, "button_Search");
            DataGridView grid = Dialogs.Find<DataGridView>(f, "dataGridView_Material");
            // Formats the result as "codes: visible column names".
            return string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["my_m_code"].Value)) + ": "
                + string.Join("|", grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name));
        }

        /// <summary>Searches the category with empty filters, selects the rows with these codes and confirms.</summary>
        internal static void Pick(MaterialSearchingForm f, string category, params string[] codes)
        {
            Search(f, category);
            DataGridView grid = Dialogs.Find<DataGridView>(f, "dataGridView_Material");
            // Selection is cleared first, so only rows whose code is listed end up selected.
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows) row.Selected = codes.Contains(row.Cells["my_m_code"].Value);
            Dialogs.Click(f, "button_Ok");
        }

        /// <summary>
        /// string.Join writes a null value as empty text.
        /// </summary>
        private static string[] Rows(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

        private static ObjectId TableId(Database db, ObjectId id)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Without an extension dictionary or the named entry, the result is ObjectId.Null,
                // which Bound reports as null.
                ObjectId dictId = trans.GetObject(id, OpenMode.ForRead).ExtensionDictionary;
                var dict = dictId.IsNull ? null : (DBDictionary)trans.GetObject(dictId, OpenMode.ForRead);
                return dict != null && dict.Contains("CylariaBandingMaterialDataTable") ? dict.GetAt("CylariaBandingMaterialDataTable") : ObjectId.Null;
            }
        }

        /// <summary>The rows of the list bound to the object (the nine fields in the grid's order), or null when it has none.</summary>
        private static string[] Bound(Database db, ObjectId id)
        {
            // The fields in grid order, so Bound's strings equal the strings from Rows.
            string[] keys = { "my_m_category", "my_m_id", "my_m_code", "my_m_name", "my_m_desc", "my_m_extend_code", "my_m_extend_desc", "my_m_unit_name", "my_m_remark" };
            ObjectId tableId = TableId(db, id);
            if (tableId.IsNull) return null;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                var table = (DataTable)trans.GetObject(tableId, OpenMode.ForRead);
                // One string per table row, with each field looked up by column name.
                return Enumerable.Range(0, table.NumRows)
                    .Select(r => string.Join("|", keys.Select(k => table.GetCellAt(r, table.GetColumnIndexAtName(k)).Value))).ToArray();
            }
        }
    }
}
