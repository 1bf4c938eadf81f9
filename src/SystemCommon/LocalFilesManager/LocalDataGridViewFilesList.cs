/*
 * Reads file paths out of DataGridView rows, one path per row in row order, from a named column.
 * The DwgSplit and PdfSplit readers both use the my_SplitFilePath column, while DwgDesign uses
 * my_DesignFilePath.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager
{
    public  class LocalDataGridViewFilesList
    {
        public static List<string> GetFilesListFromDataGridViewOfDwgDesign(DataGridView dgv)
        {
            List<string> pathList = new List<string>();
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                // Every row, including the new-row placeholder if the grid shows one, needs a
                // value here; a null Value throws NullReferenceException and an unknown column
                // name throws ArgumentException.
                string filePath = dgvr.Cells["my_DesignFilePath"].Value.ToString();
                pathList.Add(filePath);
            }
            return pathList;
        }
        public static List<string> GetFilesListFromDataGridViewOfDwgSplit(DataGridView dgv)
        {
            List<string> pathList = new List<string>();
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                string filePath = dgvr.Cells["my_SplitFilePath"].Value.ToString();
                pathList.Add(filePath);
            }
            return pathList;
        }
        public static List<string> GetFilesListFromDataGridViewOfPdfSplit(DataGridView dgv)
        {
            List<string> pathList = new List<string>();
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                // Reads the same my_SplitFilePath column as the DwgSplit reader, so both return
                // the same paths for a given grid.
                string filePath = dgvr.Cells["my_SplitFilePath"].Value.ToString();
                pathList.Add(filePath);
            }
            return pathList;
        }
    }
}
