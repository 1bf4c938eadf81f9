/*
 * Tests the TK gallery palette against category, symbol and file rows inserted into a test web
 * service. It covers the category tree, the symbol list that a node click fills, and the placement
 * that a symbol double-click starts. The constructor gives each test a fresh server, a new drawing
 * and an open palette. Dispose closes the palette, disposes the server and deletes the preview and
 * drawing files named after the three file GUIDs. Clicks invoke Control's protected mouse handlers
 * through reflection, and the points that placement prompts for are queued in Host.Queued
 * beforehand.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HostStandIn;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace PowerPlugin.Tests
{
    /// <summary>
    /// TK over categories 电气 (T1) › 杆塔 (T2: block symbol 铁塔, E1), 线路 (T3: line symbol 电缆线路, E2) and
    /// 空类 (T4: no symbols); the palette is driven as a user would, the jigs' points queued as typed input.
    /// </summary>
    public class GalleryTests : IDisposable
    {
        /// <summary>
        /// Built per test instance, so every test starts from its own inserted rows.
        /// </summary>
        private readonly WebServiceFixture server = new WebServiceFixture();
        /// <summary>
        /// New ids per instance: guids[0] and guids[2] are previews of E1 and E2, and guids[1] is
        /// E1's drawing, matching the file names Dispose deletes.
        /// </summary>
        private readonly string[] guids = { Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString() };
        private readonly Database db = HostSession.NewDrawing().Database;
        private readonly Form palette;
        private readonly TreeView tree;
        private readonly ListView list;

        public GalleryTests()
        {
            // Each category names its parent, and T1 has none, so the tree shows 电气 with three
            // children.
            server.Sql("INSERT INTO dwg_entitytype VALUES ('T1', NULL, '电气', 1, 0), ('T2', 'T1', '杆塔', 1, 0), ('T3', 'T1', '线路', 2, 0), ('T4', 'T1', '空类', 3, 0)");
            server.Sql("INSERT INTO dwg_entity VALUES ('E1', 'T2', '铁塔', -1, 1), ('E2', 'T3', '电缆线路', 1, 1)");
            // E1 gets two files, its preview and its drawing, while E2 gets only a preview.
            server.Sql("INSERT INTO dwg_file VALUES (?, 'E1', -1, 0), (?, 'E1', 0, 0), (?, 'E2', -1, 0)", guids[0], guids[1], guids[2]);
            // The previews get bitmap bytes and E1's drawing gets the bytes of SymbolDrawing.
            server.Sql("INSERT INTO dwg_filecontent VALUES (?, ?), (?, ?), (?, ?)", guids[0], Thumbnail(), guids[1], SymbolDrawing(), guids[2], Thumbnail());
            HostSession.Run("TK");
            // Last takes the most recently opened form with the palette's title.
            palette = System.Windows.Forms.Application.OpenForms.Cast<Form>().Last(f => f.Text == "规划设计图库");
            tree = Dialogs.Find<TreeView>(palette, "treeView_Gallery");
            list = Dialogs.Find<ListView>(palette, "listView_Gallery");
        }

        public void Dispose()
        {
            palette.Close();
            server.Dispose();
            // Preview files are .bmp in the preview folder and the drawing is .dwg in the drawing
            // folder, each named by its GUID; File.Delete does not throw when a file is missing.
            foreach (string file in new[] { GalleryConfig.GetEntityPreviewIconTempFolderPath() + "\\" + guids[0] + ".bmp",
                GalleryConfig.GetEntityDwgFileTempFolderPath() + "\\" + guids[1] + ".dwg", GalleryConfig.GetEntityPreviewIconTempFolderPath() + "\\" + guids[2] + ".bmp" })
                File.Delete(file);
        }

        [Fact]
        public void TkShowsTheCategoryTreeAndACategorysSymbolsAndEmptiesTheListOnACategoryWithout()
        {
            // Only the root 电气 sits at the top; its children come from the parent ids.
            Assert.Equal(new[] { "电气" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "杆塔", "线路", "空类" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            Click("T2");
            // Items are keyed by entity id (Name) and labelled with the symbol name.
            Assert.Equal(new[] { "E1|铁塔" }, list.Items.Cast<ListViewItem>().Select(i => i.Name + "|" + i.Text));
            // The list's images are keyed by the preview file's GUID.
            Assert.True(list.LargeImageList.Images.ContainsKey(guids[0]));
            Assert.Equal("T2", tree.SelectedNode.Name);

            Click("T4");
            // T4 has no symbols, so clicking it clears the list rather than keeping T2's items.
            Assert.Empty(list.Items);
        }

        [Fact]
        public void DoubleClickOnABlockSymbolPlacesItAtEachTypedPointUntilCancelled()
        {
            Click("T2");
            // Two points and then an empty answer: one reference is placed per point, and the
            // empty line ends placement.
            DoubleClick("E1", "10,20", "30,40", "");

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                var placed = ((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => trans.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>().ToList();
                Assert.Equal(new[] { new Point3d(10, 20, 0), new Point3d(30, 40, 0) }, placed.Select(br => br.Position));
                // Each reference uses a block named after the drawing's GUID, the category name 杆塔
                // as its layer, and Entity as its xdata flag.
                Assert.All(placed, br => Assert.Equal(guids[1] + "|杆塔|Entity", br.Name + "|" + br.Layer + "|" + br.GetXDataForApplication("CylariaXData").AsArray()[1].Value));
                var block = (BlockTableRecord)trans.GetObject(placed[0].BlockTableRecord, OpenMode.ForRead);
                // The block's only entity is the Line from SymbolDrawing, which shows that the
                // downloaded drawing became the block's content.
                Assert.IsType<Line>(trans.GetObject(block.Cast<ObjectId>().Single(), OpenMode.ForRead));
            }
        }

        [Fact]
        public void DoubleClickOnALineSymbolDrawsAPolylineOfTheConfiguredWidthThroughTheTypedPoints()
        {
            // The linetype 电缆线路 is added first, and the polyline is expected to use that name.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                ((LinetypeTable)trans.GetObject(db.LinetypeTableId, OpenMode.ForWrite)).Add(new LinetypeTableRecord { Name = "电缆线路" });
                trans.Commit();
            }
            Click("T3");
            // Three vertices and then an empty answer that ends the line.
            DoubleClick("E2", "0,0", "10,0", "10,5", "");

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                var line = (Polyline)trans.GetObject(((BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Single(), OpenMode.ForRead);
                Assert.Equal(new[] { new Point2d(0, 0), new Point2d(10, 0), new Point2d(10, 5) }, Enumerable.Range(0, line.NumberOfVertices).Select(line.GetPoint2dAt));
                // Width 0.5, the category name 线路 as layer, and LinerEntity as the xdata flag.
                Assert.Equal("电缆线路|0.5|线路|LinerEntity", line.Linetype + "|" + line.ConstantWidth + "|" + line.Layer + "|" + line.GetXDataForApplication("CylariaXData").AsArray()[1].Value);
            }
        }

        /// <summary>A left click on the category's node.</summary>
        private void Click(string category)
        {
            // The click coordinates are the centre of the node's bounds.
            Rectangle bounds = tree.Nodes.Find(category, true).Single().Bounds;
            // A Dialogs with no handlers still closes every open form after a minute, which limits
            // how long an unexpected dialog can block the click.
            using (new Dialogs())
                Raise(tree, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0));
        }

        /// <summary>A double click on the symbol's item, with the lines the prompts then read typed ahead.</summary>
        private void DoubleClick(string entity, params string[] typed)
        {
            // Queued before the double-click so that the prompts read them in order.
            foreach (string line in typed) Host.Queued.Enqueue(line);
            Rectangle bounds = list.Items[entity].Bounds;
            using (new Dialogs())
                Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0));
            // Every queued line was consumed; a leftover line would mean placement ended sooner
            // than expected.
            Assert.Empty(Host.Queued);
        }

        /// <summary>
        /// OnMouseClick and OnMouseDoubleClick are protected Control members, so they are found
        /// with NonPublic binding and invoked on the control, raising its mouse events.
        /// </summary>
        private static void Raise(Control control, string method, MouseEventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });

        private static byte[] Thumbnail()
        {
            // A blank 8×8 bitmap saved in BMP format serves as preview content.
            using (var bitmap = new Bitmap(8, 8))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        /// <summary>A drawing file (the stand-in's format) holding one line.</summary>
        private static byte[] SymbolDrawing()
        {
            var symbol = new Database(true, false);
            using (Transaction trans = symbol.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)trans.GetObject(symbol.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(new Line(Point3d.Origin, new Point3d(0, 10, 0)));
                trans.Commit();
            }
            // The database is written to a temporary file, read back as bytes, and the file is
            // deleted.
            string file = Path.GetTempFileName();
            symbol.SaveAs(file, DwgVersion.Current);
            byte[] bytes = File.ReadAllBytes(file);
            File.Delete(file);
            return bytes;
        }
    }
}
