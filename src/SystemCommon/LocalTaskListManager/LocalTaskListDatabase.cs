/*
 * Checks whether a task's identifying values match a record in the server database by sending a
 * parameterised SELECT through WebServiceSQLQuery.BySQLQueryAndParameters. Both overloads return
 * true only when the call yields a non-null table with at least one row. A null table, an empty
 * result or any exception gives false, so a failed query cannot be told apart from a task that is
 * absent.
 */
using System;
using System.Data;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager
{
	/// <summary>
	/// 在数据库中查询任务信息
	/// </summary>
	public class LocalTaskListDatabase
	{
		/// <summary>
		/// 检查数据库中是否存在该任务信息
		/// </summary>
		/// <param name="danJuNumber">单据编号</param>
		/// <param name="projectNumber">项目编号</param>
		/// <param name="projectCode">项目账号</param>
		/// <param name="projectName">项目名称</param>
		public static bool GetTaskListFromDatabase(
			string danJuNumber,
			string projectNumber,
			string projectCode,
			string projectName)
		{
			try
			{
				string strSQL = string.Empty;
				// The four-part check compares all four values by equality against columns of a
				// single table.
				strSQL = "SELECT"
					+ " dj_no ,"
					+ " project_no ,"
					+ " project_code ,"
					+ " project_name"
					+ " FROM"
					+ " dbo.snsj_ps_sj_head"
					+ " WHERE"
					+ " dj_no = @my_dj_no"
					+ " AND project_no = @my_project_no"
					+ " AND project_code = @my_project_code"
					+ " AND project_name = @my_project_name";
				
				// Parameters travel as a DataSet holding one table named "Parameter" with
				// ParameterName and ParameterValue columns, one row per placeholder; each name
				// added here must match a placeholder in strSQL exactly.
				DataTable myPara = new DataTable("Parameter");
				myPara.Columns.Add("ParameterName",typeof(string));
				myPara.Columns.Add("ParameterValue",typeof(object));
				myPara.Rows.Add(new object[]{"@my_dj_no", danJuNumber});
				myPara.Rows.Add(new object[]{"@my_project_no", projectNumber});
				myPara.Rows.Add(new object[]{"@my_project_code", projectCode});
				myPara.Rows.Add(new object[]{"@my_project_name", projectName});
				DataSet myParaSet = new DataSet();
				myParaSet.Tables.Add(myPara);
				
				DataTable dataTable = WebServiceSQLQuery.BySQLQueryAndParameters(strSQL,myParaSet);
				if(dataTable != null && dataTable.Rows.Count != 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception)
			{
				// Every exception, whether from building the parameters or from the web service
				// call, is swallowed and reported as false.
				return false;
			}
		}
		
		/// <summary>
		/// 检查数据库中是否存在该任务信息
		/// </summary>
		/// <param name="danJuNumber">单据编号</param>
		/// <param name="projectNumber">项目编号</param>
		/// <param name="projectName">项目名称</param>
		public static bool GetTaskListFromDatabase(
			string danJuNumber,
			string projectNumber,
			string projectName)
		{
			try
			{
				string strSQL = string.Empty;
				// The three-part check joins PM_DESIGN to PM_PROJECT on PROJECT_ID and skips
				// projects whose DELETE_FLAG is not 0, so such a project reports false even though
				// its row is still stored.
				strSQL = "SELECT PD.DJ_NO,"
					+ " PP.PROJECT_NO,"
					+ " PP.PROJECT_NAME"
					+ " FROM"
					+ " dbo.PM_DESIGN PD,"
					+ " dbo.PM_PROJECT PP"
					+ " WHERE"
					+ " PD.PROJECT_ID = PP.PROJECT_ID"
					+ " AND PP.DELETE_FLAG = 0"
					+ " AND DJ_NO = @MY_DJ_NO"
					+ " AND PROJECT_NO = @MY_PROJECT_NO"
					+ " AND PROJECT_NAME = @MY_PROJECT_NAME";
				
				DataTable myPara = new DataTable("Parameter");
				myPara.Columns.Add("ParameterName",typeof(string));
				myPara.Columns.Add("ParameterValue",typeof(object));
				myPara.Rows.Add(new object[]{"@MY_DJ_NO", danJuNumber});
				myPara.Rows.Add(new object[]{"@MY_PROJECT_NO", projectNumber});
				myPara.Rows.Add(new object[]{"@MY_PROJECT_NAME", projectName});
				DataSet myParaSet = new DataSet();
				myParaSet.Tables.Add(myPara);
				
				DataTable dataTable = WebServiceSQLQuery.BySQLQueryAndParameters(strSQL,myParaSet);
				if(dataTable != null && dataTable.Rows.Count != 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
