/*
 * Uploads a summary grid through a web service. AppendToDatabase turns the grid and four header
 * strings into a DataSet via MaterialSummaryGrid.ToDataSet. It then calls UploadMaterialBill at
 * the URL configured under SummaryTableToDatabase and returns the service's boolean. All five
 * properties must be set before the call.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

using CKB.DotNet.CSharpLib.WebServiceHandler;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    internal class OutputSummaryMaterialTableDatabase
    {
        public string DanJuBianHao
        {
            get { return m_DanJuBianHao; }
            set { m_DanJuBianHao = value; }
        }
        private string m_DanJuBianHao;

        public string XiangMuBianHao
        {
            get { return m_XiangMuBianHao; }
            set { m_XiangMuBianHao = value; }
        }
        private string m_XiangMuBianHao;



        public string XiangMuZhangHao
        {
            get { return m_XiangMuZhangHao; }
            set { m_XiangMuZhangHao = value; }
        }
        private string m_XiangMuZhangHao;



        public string XiangMuMingCheng
        {
            get { return m_XiangMuMingCheng; }
            set { m_XiangMuMingCheng = value; }
        }
        private string m_XiangMuMingCheng;


        /// <summary>
        /// 此控件中显示明细表，作用是读取明细表DataGridView的内容，作为输出使用
        /// </summary>
        public DataGridView SrcDataGridView
        {
            get { return m_SrcDataGridView; }
            set { m_SrcDataGridView = value; }
        }
        private DataGridView m_SrcDataGridView;


        /// <summary>
        /// 明中物料插入到数据库表中
        /// </summary>
        /// <returns></returns>
        public bool AppendToDatabase()
        {
            try
            {
                //将数据网格的数据存入数据集
                DataSet ds = MaterialSummaryGrid.ToDataSet(m_DanJuBianHao, m_XiangMuBianHao,
                    m_XiangMuZhangHao,m_XiangMuMingCheng, m_SrcDataGridView);

                // The whole DataSet is the service method's only argument.
                Object[] args = new Object[1];
                args[0] = ds;

                string wsName = "SummaryTableToDatabase";
                string wsURI = WebServiceConfig.GetURLByName(wsName);
                string wsMethod = "UploadMaterialBill";

                //material summary.
                object obj = DynamicWebService.InvokeWebService(wsURI, wsMethod, args);
                // A null or non-boolean reply fails this unboxing cast and lands in the catch
                // below.
                bool blnResult = (bool)obj;
                return blnResult;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above, from reading the grid to the cast, becomes a
                // plain Exception whose message is the fixed prefix plus the original's full text.
                // The original is not attached as InnerException.
                throw new Exception("材料汇总表数据入库出错!" + "\n" + ex.ToString());
            }
        }
    }
}
