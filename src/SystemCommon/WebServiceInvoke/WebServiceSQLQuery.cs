/*
 * Runs SQL through a remote service. Both methods call the GetDataTableOfSQLQuery method of the
 * service configured under the WebServiceCommonSQLQuery element, passing the query and a parameter
 * DataSet. They then cast the returned object to DataTable; BySQLQuery makes the same call with a
 * null DataSet. A null result, including the null returned when no URL is configured, becomes an
 * exception.
 */
using System;
using System.Data;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using CKB.DotNet.CSharpLib.WebServiceHandler;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke
{
    public class WebServiceSQLQuery
    {
        /// <summary>
        /// 传入SQL语句 通过web服务 在数据库中查询 并返回对应的DataTable
        /// </summary>
        /// <param name="sqlQuery">SQL查询语句</param>
        /// <returns>查询返回结果的DataTable</returns>
        public static DataTable   BySQLQueryAndParameters(string sqlQuery, DataSet dsParameter)
        {
            try
            {
                string webServiceConfigureNodeName = "WebServiceCommonSQLQuery";
                string webServiceName = "GetDataTableOfSQLQuery";
                object[] args = new object[2] { sqlQuery, dsParameter };
                object objDataTable = WebServcieDynamicInvoke.InvokeWebServiceMethord(webServiceConfigureNodeName, webServiceName, args);
                if (objDataTable == null)
                {
                    throw new Exception("WebService返回值为null");
                }
                // The cast throws if the service returns anything other than a DataTable, and that
                // error is wrapped below like any other.
                return (DataTable)objDataTable;
            }
            catch (Exception ex)
            {

                // The new message is ex.ToString(), so an exception already wrapped by the invoker
                // is nested again inside the text.
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// 传入SQL语句 通过web服务 在数据库中查询 并返回对应的DataTable
        /// </summary>
        /// <param name="sqlQuery">SQL查询语句</param>
        /// <returns>查询返回结果的DataTable</returns>
        public static DataTable BySQLQuery(string sqlQuery)
        {
            try
            {
                string webServiceConfigureNodeName = "WebServiceCommonSQLQuery";
                string webServiceName = "GetDataTableOfSQLQuery";
                object[] args = new object[2] { sqlQuery, null };
                object objDataTable = WebServcieDynamicInvoke.InvokeWebServiceMethord(webServiceConfigureNodeName, webServiceName, args);
                if (objDataTable == null)
                {
                    throw new Exception("WebService返回值为null");
                }
                return (DataTable)objDataTable;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.ToString());
            }
        }
    }
}
