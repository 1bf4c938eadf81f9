/*
 * Looks up the numeric user id of the person logged in on this machine. ByLocalLoginFile calls
 * ByLoginXmlFile, which reads the stored login name and password from the local login XML file and
 * passes them to ByLoginInfo. That method encrypts both values, sends a parameterised query
 * through the web service query helper and returns the resulting table. Each level wraps failures
 * in a new Exception whose message carries the inner message.
 */
using System;
using System.Linq;
using System.Text;

using System.Data;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

using CKB.DotNet.CSharpLib.CryptionHandler;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.UserIdManager
{
    /// <summary>
    /// 执行(获取)用户ID的类　basic
    /// </summary>
    public  class GetUserId
    {
        #region ID根据登录信息
        /// <summary>
        /// 根据本地登录用户的信息获取ID
        /// </summary>
        /// <returns></returns>
        public static int ByLocalLoginFile()
        {
            try
            {
                // Stays -1 when the query returns null or no rows, so callers get -1 rather than
                // an exception for unknown credentials.
                int myUserId = -1;

                DataTable myIdTable = ByLoginXmlFile();

                if ((myIdTable != null) && (myIdTable.Rows.Count > 0))
                {
                    // Only the first row is read if several users match.
                    DataRow myRow = myIdTable.Rows[0];
                    // A DBNull or non-numeric user_id makes Convert throw, which ends up in the
                    // wrapped exception below.
                    myUserId = Convert.ToInt32(myRow["user_id"]);
                }

                return myUserId;
            }
            catch (Exception ex)
            {
                throw new Exception("获取用户的具体ID出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 根据登录Xml文件、即本地Xml文件获取ID表
        /// 根据当前登录的用户信息获取ID表
        /// </summary>
        /// <returns></returns>
        public static DataTable ByLoginXmlFile()
        {
            try
            {
                string myLoginName=string.Empty;
                string myLoginPassWord=string.Empty;

                //读取本地登录配置文件
                LoginConfig.ReadLoginXml(out myLoginName, out myLoginPassWord);

                //用用户信息表查询用户的ID
                DataTable myUserIdTable = ByLoginInfo(myLoginName, myLoginPassWord);

                return myUserIdTable;
            }
            catch (Exception ex)
            {
                throw new Exception("获取用户的ID表出错："+ex.Message);
            }
        }

        /// <summary>
        /// 用登录名和登录密码查询用户ID
        /// </summary>
        /// <param name="loginNameEncryption"></param>
        /// <param name="loginPassWordEncryption"></param>
        /// <returns></returns>
        public static DataTable ByLoginInfo(string loginNameEncryption, string loginPassWordEncryption)
        {
            try
            {
                // Both values are encrypted with the same key before the query, so the comparison
                // with login_name and password is made on the encrypted forms.
                string myLoginName = DESCryption.Encrypt(loginNameEncryption, "KEY_HERE");//加密登录名
                string myPassWord = DESCryption.Encrypt(loginPassWordEncryption, "KEY_HERE");

                StringBuilder myParameter = new StringBuilder();

                myParameter.Append("select user_id from snsj_def_user");
                myParameter.Append(" where ");
                myParameter.Append("login_name=@myLoginName and password=@myPassWord");

                string mySQL = myParameter.ToString();

                // Parameters travel to the web service inside a DataSet as rows of name and value,
                // matching the @ placeholders in the SQL text.
                DataTable parmTable = new DataTable("Parameter");

                parmTable.Columns.Add("ParameterName", typeof(string));
                parmTable.Columns.Add("ParameterValue", typeof(object));

                parmTable.Rows.Add(new object[] { "@myLoginName", myLoginName });
                parmTable.Rows.Add(new object[] { "@myPassWord", myPassWord });

                DataSet parmDs = new DataSet();

                parmDs.Tables.Add(parmTable);

                DataTable myResult = WebServiceSQLQuery.BySQLQueryAndParameters(mySQL, parmDs);

                return myResult;


            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion

    }
}
