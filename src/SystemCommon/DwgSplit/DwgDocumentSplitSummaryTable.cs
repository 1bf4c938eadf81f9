/*
 * Splits a drawing by writing each given summary-table block reference into its own DWG file
 * inside one folder. For each id, a short transaction reads TuHao and ShuoMingNeiRong through
 * SummaryTableBlockReference. Those two values build the file name, and the id alone is handed to
 * ObjectIdsSaveAsDwgFile. The first failure ends the loop: files already written stay on disk and
 * later ids are skipped.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit
{
    class DwgDocumentSplitSummaryTable
    {
        /// <summary>
        /// 输出每个图表到指定文件夹里
        /// </summary>
        /// <param name="db">执行分割任务的数据库</param>
        /// <param name="srcObjectIdCollection">所有的材料清册集合</param>
        /// <param name="docFolderPath">图纸文件输出路径</param>
        public static void ToFolder(Database db, ObjectIdCollection srcObjectIdCollection, string docFolderPath)
        {
            try
            {
                foreach (ObjectId id in srcObjectIdCollection)
                {
                    string tupianbianhao = string.Empty;
                    string tuzhiname = string.Empty;
                    using (var trans = db.TransactionManager.StartTransaction())
                    {
                        var tbr = new ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference.SummaryTableBlockReference(trans, id);
                        tupianbianhao = tbr.TuHao;
                        tuzhiname = tbr.ShuoMingNeiRong;

                        // The transaction only reads, so committing just closes it; both name
                        // values were copied into locals before it ends.
                        trans.Commit();
                    }

                    //单个id对象的ObjectIdCollection
                    ObjectIdCollection singleIdCollection = new ObjectIdCollection();
                    singleIdCollection.Add(id);

                    string hzName = ".dwg";
                    string fileBaseName = tupianbianhao + "-" + tuzhiname;
                    // Example: TuHao "A-01", ShuoMingNeiRong "Pump" and folder "Out" give
                    // "Out\A-01-Pump.dwg"; empty values give "Out\-.dwg".
                    string outputDwgPath = docFolderPath + "\\" + fileBaseName + hzName;
                    CKB.DotNet.ZwCAD.CSharpLib.DwgFile.AcadDwgFile.ObjectIdsSaveAsDwgFile(db, singleIdCollection, outputDwgPath);
                }
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception holding the prefix and the original message; the
                // original exception is not attached as InnerException.
                throw new Exception("分割材料清册出错：" + ex.Message);
            }
        }
    }
}
