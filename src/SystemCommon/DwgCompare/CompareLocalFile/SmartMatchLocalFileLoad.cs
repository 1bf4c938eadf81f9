/*
 * Fills the DWG and PDF compare grids by handing a task folder name to SmartMatchWithDwgCompare or
 * SmartMatchWithPdfCompare and calling StartMatch with the grid. The folder name is either built
 * by LocalTaskListHelper.CreateTaskFolderName from the form and project values or passed in
 * directly. The other fields are only stored.
 */
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareSmartMatch;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile
{
    public class SmartMatchLocalFileLoad
    {
        private string m_DanJuBianHao = string.Empty;
        private string m_XiangMuBianHao = string.Empty;
        private string m_XiangMuMingCheng = string.Empty;
        private string m_XiangMuZhangHao = string.Empty;
        private string m_DanJuFolderName = string.Empty;
        public SmartMatchLocalFileLoad(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
        }
        /// <summary>
        /// This overload also passes myXiangMuZhangHao to CreateTaskFolderName; it goes before
        /// myXiangMuMingCheng, unlike this constructor's own parameter order.
        /// </summary>
        public SmartMatchLocalFileLoad(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao,string myXiangMuMingCheng )
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao,myXiangMuZhangHao, myXiangMuMingCheng);

        }
        /// <summary>
        /// Uses the folder name exactly as given; the form and project fields stay empty strings.
        /// </summary>
        public SmartMatchLocalFileLoad(string myDanJuFolderName)
        {
            m_DanJuFolderName = myDanJuFolderName;
        }
        /// <summary>
        /// A new matcher is made on every call, so no matching state carries over between calls or
        /// between the two grids.
        /// </summary>
        public void ToDataGridViewDwgCompareFiles(DataGridView dgvDwgCompare)
        {
            SmartMatchWithDwgCompare matchWithDwgCompare = new SmartMatchWithDwgCompare(m_DanJuFolderName);
            matchWithDwgCompare.StartMatch(dgvDwgCompare);

        }
        public void ToDataGridViewPDFCompareFiles(DataGridView dgvPDFCompare)
        {
            SmartMatchWithPdfCompare matchWithPdfCompare = new SmartMatchWithPdfCompare(m_DanJuFolderName);
            matchWithPdfCompare.StartMatch(dgvPDFCompare);
        }
    }
}
