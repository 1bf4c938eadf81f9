/*
 * Deletes one material bill row, matched by its row GUID, through a generic web service that runs
 * a SQL string.
 */
using System;



using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class MaterialDatabaseManage
    {
        /// <summary>
        /// 从数据库中删除一行物料表
        /// </summary>
        /// <param name="rowGuid"></param>
        /// <returns></returns>
        public static int DeleteMaterialRowFromDatabase(string rowGuid)
        {
            try
            {
                // Doubling each single quote keeps the value inside the quoted literal, e.g. a'b
                // becomes 'a''b'; a null argument is treated as an empty string.
                string safeRowGuid = (rowGuid ?? string.Empty).Replace("'", "''");

                string toExecuteSQLStr = "DELETE FROM PM_MATERIAL_BILL WHERE ROW_GUID='" + safeRowGuid + "'";

                object resultExecuteSQL = SystemCommon.WebServiceInvoke.WebServcieDynamicInvoke.InvokeWebServiceMethord("CommonSQLExecute", "ExecuteSqlString", new object[] { toExecuteSQLStr });

                int reulstQueryCount = (int)resultExecuteSQL;

                return reulstQueryCount;
            }

            catch (System.Exception)
            {
                // Any failure, including a service result that is not an integer, is reported as
                // -1.
                return -1;
            }
        }

    }


}
