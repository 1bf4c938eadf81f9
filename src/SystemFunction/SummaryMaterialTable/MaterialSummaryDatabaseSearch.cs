/*
 * Fetches the saved material bill rows for one document number, project number and project name
 * through a web service query. It returns them as a System.Data DataTable, or null on any failure.
 */
using System;

using System.Data;

using System.Text;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class MaterialSummaryDatabaseSearch
    {
        /// <summary>
        /// 通过WebSerivce的数据库查询方式获取物料信息
        /// </summary>
        public static DataTable FromDatabase(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
        {
            try
            {
                StringBuilder sqlBuilder = new StringBuilder();

                sqlBuilder.Append("SELECT M_CODE,M_NAME ,M_DESC,M_UNIT,M_COUNT,M_REMARK,M_TYPE,M_ID,M_EXTENCODE,M_EXTEND_DESC,ROW_GUID");

                sqlBuilder.Append(" FROM");

                // WHERE 1=1 lets every filter be appended uniformly as an AND clause.
                sqlBuilder.Append(" PM_MATERIAL_BILL WHERE 1=1");

                sqlBuilder.Append(" AND DJ_NO=@MY_DJ_NO");

                sqlBuilder.Append(" AND PROJECT_NO=@MY_PROJECT_NO");

                sqlBuilder.Append(" AND PROJECT_NAME=@MY_PROJECT_NAME");

                string sqlExecuteString = sqlBuilder.ToString();

                #region  获取SQL语句的参数

                /*表示查询的参数*/
                System.Data.DataTable myParameterTable = new System.Data.DataTable("Parameter");

                /*创建参数存储列*/
                myParameterTable.Columns.Add("ParameterName", typeof(string));

                /*创建参数存储列*/
                myParameterTable.Columns.Add("ParameterValue", typeof(object));

                // Each row pairs a placeholder with its value in the ParameterName and
                // ParameterValue columns, and each name must match an @ placeholder in the SQL
                // text exactly.
                myParameterTable.Rows.Add("@MY_DJ_NO", myDanJuBianHao);

                myParameterTable.Rows.Add("@MY_PROJECT_NO", myXiangMuBianHao);

                myParameterTable.Rows.Add("@MY_PROJECT_NAME", myXiangMuMingCheng);

                /*创建一个DataSet*/
                DataSet sqlQueryParameterDataSet = new DataSet();

                // The parameter table travels inside a DataSet, the form the query wrapper takes.
                sqlQueryParameterDataSet.Tables.Add(myParameterTable);

                #endregion

                DataTable dtSearchValues = SystemCommon.WebServiceInvoke.WebServiceSQLQuery.BySQLQueryAndParameters(sqlExecuteString, sqlQueryParameterDataSet);

                return dtSearchValues;
            }
            catch (System.Exception)
            {
                // Callers must check for null, which stands for any exception raised during the
                // query.
                return null;
            }
        }
    }
}
