/*
 * Packs the rows of a compare-result DataGridView into a table named "DwgCompare" for upload.
 * GenerateDataSet and GenerateDataTable build the same nine columns and fill them the same way.
 * The first wraps the table in a new DataSet, and the second returns the bare table, which is the
 * form PDFCompareResultUploadObject sends. Each grid row yields one table row. That row holds the
 * per-call values (danJuBianHao, both versions and userId) repeated on every row, together with
 * the grid row's two PDF file names, its CompareType, and the bytes of the two PDF files read from
 * their paths. Any failure is rethrown with only the inner message.
 */
using System;
using System.Data;
using System.Windows.Forms;

using CKB.DotNet.CSharpLib.FileHandler;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.PDFCompareResult
{
    internal class PDFCompareResultUploadHelper
    {
        /// <summary>
        /// 生成上传数据集
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="danJuBianHao">单据编号</param>
        /// <param name="currentVesion">当前版本号</param>
        /// <param name="historyVersion">历史版本号</param>
        /// <param name="dgvDwgCompare">比较结果数据</param>
        /// <returns>数据集</returns>
        public static DataSet GenerateDataSet(int userId, string danJuBianHao, string currentVesion, string historyVersion, DataGridView dgvDwgCompare)
        {
            try
            {
                //创建数据集
                DataSet myDataSet = new DataSet();

                //富媒体比较的表
                DataTable dtDwgCompare = new DataTable("DwgCompare");
                // Column order matters because Rows.Add below fills values by position, so adding
                // or reordering a column here means reordering the Add arguments to match.
                dtDwgCompare.Columns.Add("DJ_NO", typeof(string));
                dtDwgCompare.Columns.Add("CURRENT_VERSION", typeof(string));
                dtDwgCompare.Columns.Add("OLD_VERSION", typeof(string));
                dtDwgCompare.Columns.Add("CURRENT_FILE_NAME", typeof(string));
                dtDwgCompare.Columns.Add("OLD_FILE_NAME", typeof(string));
                // FILE_TYPE is filled from the grid's CompareType cell, not from a file extension.
                dtDwgCompare.Columns.Add("FILE_TYPE", typeof(int));
                dtDwgCompare.Columns.Add("CURRENT_CONTENT", typeof(byte[]));
                dtDwgCompare.Columns.Add("OLD_CONTENT", typeof(byte[]));
                dtDwgCompare.Columns.Add("USER_ID", typeof(int));

                string pdfCurrentFileName = string.Empty;
                string pdfHistoryFileName = string.Empty;
                string pdfCurrentFilePath = string.Empty;
                string pdfHistoryFilePath = string.Empty;

                byte[] pdfCurrentBytes = null;
                byte[] pdfHistorytBytes = null;

                int compareType = 0;

                // Every grid row needs the cells PDFCurrentResultCompareFileName,
                // PDFHistoryResultCompareFileName, their two path cells and CompareType. A wrong
                // column name throws, and a null Value throws on ToString.
                foreach (DataGridViewRow rowItem in dgvDwgCompare.Rows)
                {
                    pdfCurrentFileName = rowItem.Cells["PDFCurrentResultCompareFileName"].Value.ToString();
                    pdfHistoryFileName = rowItem.Cells["PDFHistoryResultCompareFileName"].Value.ToString();
                    pdfCurrentFilePath = rowItem.Cells["PDFCurrentResultCompareFilePath"].Value.ToString();
                    pdfHistoryFilePath = rowItem.Cells["PDFHistoryResultCompareFilePath"].Value.ToString();

                    // Both files are read whole for every row, so the finished table holds every
                    // PDF's bytes in memory at once; what an empty or missing path yields is up to
                    // FileConvert.File2Bytes.
                    pdfCurrentBytes = FileConvert.File2Bytes(pdfCurrentFilePath);
                    pdfHistorytBytes = FileConvert.File2Bytes(pdfHistoryFilePath);

                    // Convert.ToInt32 turns a null cell into 0, turns "2" into 2 and throws
                    // FormatException on non-numeric text.
                    compareType = Convert.ToInt32(rowItem.Cells["CompareType"].Value);

                    // Arguments follow the column order above: the two byte arrays are seventh and
                    // eighth, and userId comes last.
                    dtDwgCompare.Rows.Add
                    (
                        danJuBianHao, currentVesion, historyVersion,
                        pdfCurrentFileName, pdfHistoryFileName, compareType,
                        pdfCurrentBytes, pdfHistorytBytes, userId
                    );
                }

                // The table is attached only after every row is filled, so an error on any row
                // means no DataSet is returned at all.
                myDataSet.Tables.Add(dtDwgCompare);

                return myDataSet;
            }
            catch (Exception ex)
            {
                // Only ex.Message survives, so the inner type and stack trace are dropped.
                throw new Exception("生成比较结果表出错:" + ex.Message);
            }
        }

        /// <summary>
        /// 生成上传数据表
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="danJuBianHao">单据编号</param>
        /// <param name="currentVesion">当前版本号</param>
        /// <param name="historyVersion">历史版本号</param>
        /// <param name="dgvDwgCompare">比较结果数据</param>
        /// <returns>数据表</returns>
        public static DataTable GenerateDataTable(int userId, string danJuBianHao, string currentVesion, string historyVersion, DataGridView dgvDwgCompare)
        {
            try
            {

                //富媒体比较的表
                DataTable dt = new DataTable("DwgCompare");
                dt.Columns.Add("DJ_NO", typeof(string));
                dt.Columns.Add("CURRENT_VERSION", typeof(string));
                dt.Columns.Add("OLD_VERSION", typeof(string));
                dt.Columns.Add("CURRENT_FILE_NAME", typeof(string));
                dt.Columns.Add("OLD_FILE_NAME", typeof(string));
                dt.Columns.Add("FILE_TYPE", typeof(int));
                dt.Columns.Add("CURRENT_CONTENT", typeof(byte[]));
                dt.Columns.Add("OLD_CONTENT", typeof(byte[]));
                dt.Columns.Add("USER_ID", typeof(int));

                string pdfCurrentFileName = string.Empty;
                string pdfHistoryFileName = string.Empty;
                string pdfCurrentFilePath = string.Empty;
                string pdfHistoryFilePath = string.Empty;

                byte[] pdfCurrentBytes = null;
                byte[] pdfHistorytBytes = null;

                int compareType = 0;

                // Same cell requirements and row mapping as GenerateDataSet.
                foreach (DataGridViewRow rowItem in dgvDwgCompare.Rows)
                {
                    pdfCurrentFileName = rowItem.Cells["PDFCurrentResultCompareFileName"].Value.ToString();
                    pdfHistoryFileName = rowItem.Cells["PDFHistoryResultCompareFileName"].Value.ToString();
                    pdfCurrentFilePath = rowItem.Cells["PDFCurrentResultCompareFilePath"].Value.ToString();
                    pdfHistoryFilePath = rowItem.Cells["PDFHistoryResultCompareFilePath"].Value.ToString();

                    pdfCurrentBytes = FileConvert.File2Bytes(pdfCurrentFilePath);
                    pdfHistorytBytes = FileConvert.File2Bytes(pdfHistoryFilePath);

                    compareType = Convert.ToInt32(rowItem.Cells["CompareType"].Value);

                    dt.Rows.Add
                    (
                        danJuBianHao, currentVesion, historyVersion,
                        pdfCurrentFileName, pdfHistoryFileName, compareType,
                        pdfCurrentBytes, pdfHistorytBytes, userId
                    );
                }
                // The table returned here is not attached to any DataSet, unlike the one built by
                // GenerateDataSet.
                return dt;
            }
            catch (Exception ex)
            {
                throw new Exception("生成比较结果表出错:" + ex.Message);
            }
        }
    }
}
