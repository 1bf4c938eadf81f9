/*
 * Plain holder for the drawing list header text that StartOutPut fills from the form and passes to
 * OutPutDrawingList. Every value is a string, stored with no checks or conversion.
 */
using System;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    /// <summary>
    /// Every field starts as an empty string, so a property that is never set reads as empty rather
    /// than null; assigning null is not blocked.
    /// </summary>
    public class DrawingListHeader
    {
        private string mTuZhiMuLu = string.Empty;//图纸目录
        private string m_BuFen = string.Empty;//_?部分
        private string mDi_Juan = string.Empty;//第?卷 第?册
        private string mDi_Ce = string.Empty;
        private string mJuanCeMingCheng1 = string.Empty;//卷册名称1
        private string mJuanCeMingCheng2 = string.Empty;//卷册名称2
        /// <summary>
        /// StartOutPut does not copy these four fields, so in the header it builds they stay empty.
        /// </summary>
        private string mPiZhun = string.Empty;//批准
        private string mShenHe = string.Empty;//审核
        private string mJiaoHe = string.Empty;//校核
        private string mSheJi = string.Empty;//设计
        private string mJuanCeSuYinHao = string.Empty;//卷册索引号
        /// <summary>
        /// These hold text as entered, not counts; no number is parsed from them.
        /// </summary>
        private string mTuZhi_Zhang_Ben = string.Empty;//图纸?张?本
        private string mShuoMing_Ben = string.Empty;//说明?本
        private string mQingCe_Ben = string.Empty;//清册?本
        
        
        /// <summary>
        /// Year, month and day are kept as separate strings. The form defaults them from the
        /// current date, split into a four-digit year and two-digit month and day, while values
        /// read back from a drawing list block are kept as they are.
        /// </summary>
        private string mNian = string.Empty;
        private string mYue = string.Empty;
        private string mRi = string.Empty;

        /// <summary>
        /// Each property reads and writes its field directly with no side effects, so the order of
        /// setting does not matter.
        /// </summary>
        public string TuZhiMuLu
        {
            get { return mTuZhiMuLu; }
            set { mTuZhiMuLu = value; }
        }
        public string _BuFen
        {
            get { return m_BuFen; }
            set { m_BuFen = value; }
        }
        public string Di_Juan
        {
            get { return mDi_Juan; }
            set { mDi_Juan = value; }
        }
        public string Di_Ce
        {
            get { return mDi_Ce; }
            set { mDi_Ce = value; }
        }
        public string JuanCeMingCheng1
        {
            get { return mJuanCeMingCheng1; }
            set { mJuanCeMingCheng1 = value; }
        }
        public string JuanCeMingCheng2
        {
            get { return mJuanCeMingCheng2; }
            set { mJuanCeMingCheng2 = value; }
        }
        public string PiZhun
        {
            get { return mPiZhun; }
            set { mPiZhun = value; }
        }
        public string ShenHe
        {
            get { return mShenHe; }
            set { mShenHe = value; }
        }
        public string JiaoHe
        {
            get { return mJiaoHe; }
            set { mJiaoHe = value; }
        }
        public string SheJi
        {
            get { return mSheJi; }
            set { mSheJi = value; }
        }
        public string JuanCeSuYinHao
        {
            get { return mJuanCeSuYinHao; }
            set { mJuanCeSuYinHao = value; }
        }
        public string TuZhi_Zhang_Ben
        {
            get { return mTuZhi_Zhang_Ben; }
            set { mTuZhi_Zhang_Ben = value; }
        }
        public string ShuoMing_Ben
        {
            get { return mShuoMing_Ben; }
            set { mShuoMing_Ben = value; }
        }
        public string QingCe_Ben
        {
            get { return mQingCe_Ben; }
            set { mQingCe_Ben = value; }
        }
        public string Nian
        {
            get { return mNian; }
            set { mNian = value; }
        }
        public string Yue
        {
            get { return mYue; }
            set { mYue = value; }
        }
        public string Ri
        {
            get { return mRi; }
            set { mRi = value; }
        }


    }

}
