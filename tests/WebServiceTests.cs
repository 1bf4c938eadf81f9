/*
 * Tests the web-service query and execute helpers against a WebServiceFixture: rows are seeded
 * with raw SQL, read back through plain or parameterised queries, and changed through a
 * dynamically invoked execute method. The second test edits the service configuration file on disk
 * to show how a missing node comes back as null and then as an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace PowerPlugin.Tests
{
    public class WebServiceTests
    {
        [Fact]
        public void QueriesBindTheirParametersAndExecuteCountsTheRows()
        {
            using (var server = new WebServiceFixture())
            {
                server.Sql("INSERT INTO mm_unit (unit_id, unit_name) VALUES (1, '个')");
                server.Sql("INSERT INTO mm_material (m_code, m_name, unit_id) VALUES ('B1', '螺栓M12', 1), ('B2', '螺栓M16', 1), ('N1', '螺母M12', 1)");
                var parameters = new DataTable("Parameter");
                parameters.Columns.Add("ParameterName", typeof(string));
                parameters.Columns.Add("ParameterValue", typeof(object));
                parameters.Rows.Add("@my_m_name", "%螺栓%");
                var dataSet = new DataSet();
                dataSet.Tables.Add(parameters);

                DataTable found = WebServiceSQLQuery.BySQLQueryAndParameters("select ma.m_code from dbo.mm_material ma inner join mm_unit mu"
                    + " on ma.unit_id=mu.unit_id where 1=1 and ma.ENABLE_FLAG =-1 and m_name like @my_m_name order by m_code", dataSet);
                // Only B1 and B2 have names containing 螺栓 (N1 is 螺母M12), and order by m_code fixes
                // their sequence.
                Assert.Equal(new[] { "B1", "B2" }, found.Rows.Cast<DataRow>().Select(r => (string)r["m_code"]));

                object deleted = WebServcieDynamicInvoke.InvokeWebServiceMethord("CommonSQLExecute", "ExecuteSqlString",
                    new object[] { "DELETE FROM mm_material WHERE m_code LIKE 'B%'" });
                // The execute call returns the number of affected rows: LIKE 'B%' matches B1 and
                // B2, giving 2, so only N1 is left for the count of 1 below.
                Assert.Equal(2, (int)deleted);
                Assert.Equal(1, WebServiceSQLQuery.BySQLQuery("select * from mm_material").Rows.Count);
            }
        }

        [Fact]
        public void AMissingNodeGivesNullAndAFailingQueryThrowsTheServersError()
        {
            using (var server = new WebServiceFixture())
            {
                // A server-side SQL failure reaches the caller as a plain Exception whose message
                // carries the server's error text, which here names the missing table.
                Exception failed = Assert.Throws<Exception>(() => WebServiceSQLQuery.BySQLQuery("select * from no_such_table"));
                Assert.Contains("no_such_table", failed.Message);

                string xml = WebServiceConfig.GetWebServiceConfigFilePath();
                XDocument config = XDocument.Parse(File.ReadAllText(xml));
                // With the WebServiceCommonSQLQuery element removed, the direct invoke below
                // returns null instead of throwing, and BySQLQuery turns that null into an
                // exception.
                config.Root.Element("WebServiceCommonSQLQuery").Remove();
                File.WriteAllText(xml, config.ToString());
                Assert.Null(WebServcieDynamicInvoke.InvokeWebServiceMethord("WebServiceCommonSQLQuery", "GetDataTableOfSQLQuery",
                    new object[] { "select 1", null }));
                failed = Assert.Throws<Exception>(() => WebServiceSQLQuery.BySQLQuery("select 1"));
                Assert.Contains("WebService返回值为null", failed.Message);
            }
        }
    }
}
