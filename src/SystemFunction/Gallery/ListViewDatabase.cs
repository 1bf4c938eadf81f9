using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using CKB.DotNet.CSharpLib.FileHandler;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    /// <summary>
    /// Fills the gallery list view with the symbols of one entity type, using thumbnails from the
    /// remote database.
    /// </summary>
    class ListViewDatabase
    {
        public static void PopulateListView(string entityTypeId, ListView lvDest, string imgSaveToFolderPath)
        {
            DataTable entityListViewDataTable = GetListViewDataTable(entityTypeId);
            // The list is cleared first, so a category without symbols shows an empty list; when
            // the image folder is missing nothing is added. A failed query throws before this, and
            // the list stays that of the node still selected.
            lvDest.Items.Clear();
            if (Directory.Exists(imgSaveToFolderPath))
            {
                if (entityListViewDataTable != null && entityListViewDataTable.Rows.Count != 0)
                {
                    lvDest.View = View.LargeIcon;
                    // The previous category's list and its images are released before the new one.
                    if (lvDest.LargeImageList != null)
                    {
                        lvDest.LargeImageList.Dispose();
                    }
                    ImageList imgs = new ImageList();
                    imgs.Images.Clear();
                    foreach (DataRow row in entityListViewDataTable.Rows)
                    {
                        string entityId = row["entity_id"].ToString();
                        string entityName = row["entity_name"].ToString();
                        string fileGuid = row["file_guid"].ToString();
                        // The thumbnail is written to disk as <file_guid>.bmp and then read back
                        // from that same path through a stream, so the file is not kept open. Its
                        // ImageKey is that guid.
                        string imgPath = imgSaveToFolderPath + "\\" + fileGuid + ".bmp";
                        byte[] fileByte = (byte[])row["file_content"];
                        FileConvert.BytesToFile(fileByte, imgSaveToFolderPath, fileGuid, ".bmp");
                        Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(imgPath)));
                        // Every image is scaled to 256x141 pixels. The size is set before any
                        // image is added, and the same list is reassigned on every row.
                        imgs.ImageSize = new Size(256, 141);
                        imgs.Images.Add(fileGuid, image);
                        lvDest.LargeImageList = imgs;

                        ListViewItem lvi = new ListViewItem();
                        // The item's Name holds entity_id, which is the key placement later uses
                        // to look the symbol up.
                        lvi.Name = entityId;
                        lvi.Text = entityName;
                        lvi.ImageKey = fileGuid;
                        lvDest.Items.Add(lvi);
                    }
                }
            }
        }


        private static DataTable GetListViewDataTable(string entityTypeId)
        {
            StringBuilder sqlStrBuilder = new StringBuilder();
            sqlStrBuilder.Append("select e.entity_id,e.entity_name,f.file_guid,fc.file_content");
            sqlStrBuilder.Append(" from dwg_entitytype et");
            sqlStrBuilder.Append(" inner join dwg_entity e on et.entitytype_id=e.entitytype_id");
            // thumbnail_flag=-1 selects the preview image. Items come out sorted by show_order.
            sqlStrBuilder.Append(" inner join dwg_file f on (f.entity_id=e.entity_id and f.thumbnail_flag=-1)");
            sqlStrBuilder.Append(" inner join dwg_filecontent fc on (fc.file_guid=f.file_guid)");
            sqlStrBuilder.Append(" where");
            sqlStrBuilder.Append(" f.delete_flag=0");
            sqlStrBuilder.Append(" and et.entitytype_id='" + (entityTypeId ?? string.Empty).Replace("'", "''") + "'");
            sqlStrBuilder.Append(" order by e.show_order");
            string sql = sqlStrBuilder.ToString();
            try
            {
                DataTable dt = WebServiceSQLQuery.BySQLQuery(sql);
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception("查询图库实体出错：" + ex.Message);
            }
        }
    }
}
