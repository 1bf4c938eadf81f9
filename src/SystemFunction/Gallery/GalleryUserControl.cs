/*
 * Shows a gallery panel with a category tree on the left and an entity list on the right. The
 * constructor fills the tree from TreeViewDatabase and wires the mouse events. A left click on a
 * tree node refills the list from that node's Name, using a preview-icon temp folder.
 * Double-clicking or starting to drag a list item inserts the entity named by that item's Name
 * into the current space. Handler errors are shown in a warning form, but constructor errors are
 * not caught.
 */
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    public partial class GalleryUserControl : UserControl
    {
        public GalleryUserControl()
        {
            // This must run first, because it creates treeView_Gallery and listView_Gallery, which
            // the following lines configure.
            InitializeComponent();

            //创建图片列表
            System.Windows.Forms.ImageList imageList_Cylaria_TreeView = new System.Windows.Forms.ImageList();
            // Depth32Bit keeps the icon's alpha channel, so transparent edges stay transparent at
            // 16×16.
            imageList_Cylaria_TreeView.ImageSize = new System.Drawing.Size(16, 16);
            imageList_Cylaria_TreeView.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            string path = IconsConfig.GetTreeViewNodeIconFilePath();
            // The icon is read through a stream, so the file is not kept open. Nothing here catches
            // its exceptions, so they escape the constructor.
            imageList_Cylaria_TreeView.Images.Add(Image.FromStream(new MemoryStream(File.ReadAllBytes(path))));

            treeView_Gallery.Scrollable = true; // 是否显示滚动条
            treeView_Gallery.ShowLines = true;//每项前是否显示连线

            treeView_Gallery.ShowPlusMinus = true; //结点左边是否显示"+"/"-"符号

            treeView_Gallery.ShowRootLines = true; //树型结点的图标分支是否表现

            treeView_Gallery.CheckBoxes = false;
            treeView_Gallery.LineColor = System.Drawing.Color.Blue;
            treeView_Gallery.LabelEdit = false;

            treeView_Gallery.ImageList = imageList_Cylaria_TreeView;
            // The list holds one image, so index 0 gives every node that icon by default.
            treeView_Gallery.ImageIndex = 0;

            treeView_Gallery.FullRowSelect = true;
            treeView_Gallery.HotTracking = true;

            // With a null parent, the created nodes go straight into the tree's root collection;
            // ExpandAll then opens every level.
            TreeViewDatabase.CreateNodesOfParent(null, treeView_Gallery.Nodes);
            treeView_Gallery.ExpandAll();

            //事件
            this.treeView_Gallery.MouseClick += treeView_Gallery_MouseClick;
            this.listView_Gallery.MouseDoubleClick += listView_Gallery_MouseDoubleClick;
            this.listView_Gallery.ItemDrag += listView_Gallery_ItemDrag;
        }

        #region 组件操作

        /// <summary>
        /// 单击获取所有的实体
        /// </summary>
        private void treeView_Gallery_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only left clicks refresh the list; right and middle clicks do nothing.
                if (e.Button == MouseButtons.Left)
                {
                    Point ClickPoint = new Point(e.X, e.Y);
                    // GetNodeAt returns null on empty space, which leaves the list and the
                    // selection unchanged.
                    TreeNode CurrentNode = treeView_Gallery.GetNodeAt(ClickPoint);          // 判断你点的是不是一个节点
                    if (CurrentNode != null)                                               // 如果点到一个节点上
                    {
                        //获得所有的实体
                        string folderPath = GalleryConfig.GetEntityPreviewIconTempFolderPath();
                        // The node's Name, not its displayed Text, is the key used to look up
                        // entities.
                        ListViewDatabase.PopulateListView(CurrentNode.Name, listView_Gallery, folderPath);

                        // The selection is set only after the list fills, so a failed fill leaves
                        // the old node selected.
                        treeView_Gallery.SelectedNode = CurrentNode;
                    }
                }
            }
            catch (System.Exception ex)
            {
                WarningForm.Show("获取所有的实体出错！\n" + ex.ToString());
            }
        }

        /// <summary>
        /// 双击插入图块
        /// </summary>
        private void listView_Gallery_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // This is null when the double-click lands on empty list space.
                ListViewItem item = this.listView_Gallery.GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    EntityOperation.AddEntityToCurrentSpace(item.Name);
                }
            }
            catch (System.Exception ex)
            {
                WarningForm.Show("插入图块出错！\n" + ex.ToString());
            }
        }

        /// <summary>
        /// 拖动添加图块
        /// </summary>
        private void listView_Gallery_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                ListViewItem item = (ListViewItem)e.Item;
                if (item != null)
                {
                    // The entity is inserted as soon as the drag begins, just as on a
                    // double-click.
                    EntityOperation.AddEntityToCurrentSpace(item.Name);
                }
            }
            catch (System.Exception ex)
            {
                WarningForm.Show("插入图块出错！\n" + ex.ToString());
            }
        } 

        #endregion
    }
}
