/*
 * Fills a WinForms TreeNodeCollection with the entity-type hierarchy stored in dwg_entitytype,
 * which it queries through the web-service SQL helper. CreateNodesOfParent starts with a null
 * parent id to load the top-level rows. It adds one node per row, with the id as Name and the name
 * as Text, then calls itself on each new node's Nodes with that id, so one query runs per node.
 * GetTreeViewDataTable picks the plain or the parameterised query and turns any exception into
 * null, which the builder treats as having no children.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    class TreeViewDatabase
    {
        /// <summary>
        /// 递归添加树节点！
        /// </summary>
        /// <param name="entitytypeParentId"></param>
        /// <param name="tnCollection"></param>
        public static void CreateNodesOfParent(string entitytypeParentId, TreeNodeCollection tnCollection)
        {
            StringBuilder sbCommandText = new StringBuilder();
            DataSet dataSetParameter = null;
            // A null parent id selects the top-level rows; that query takes no parameter, so
            // dataSetParameter stays null and GetTreeViewDataTable uses the unparameterised call.
            if (entitytypeParentId == null) //库默认
            {
                //1.sql command
                sbCommandText.Append("select entitytype_id,entitytype_name");
                sbCommandText.Append(" from dwg_entitytype");
                sbCommandText.Append(" where");
                sbCommandText.Append(" delete_flag='0'");
                sbCommandText.Append(" and entitytype_pid is null");
            }
            else
            {
                //1.sql command
                sbCommandText.Append("select entitytype_id,entitytype_name");
                sbCommandText.Append(" from dwg_entitytype");
                sbCommandText.Append(" where");
                sbCommandText.Append(" delete_flag='0'");
                sbCommandText.Append(" and entitytype_pid=@entitytype_pid");
                sbCommandText.Append(" order by show_order");
                // The parameter set is a DataTable with name and value columns, one row per
                // parameter, placed inside a DataSet.
                DataTable dataTableParameter = new DataTable("Parameter");
                dataTableParameter.Columns.Add(new DataColumn("ParameterName", typeof(string)));
                dataTableParameter.Columns.Add(new DataColumn("ParameterValue", typeof(object)));
                dataTableParameter.Rows.Add("@entitytype_pid", entitytypeParentId);
                dataSetParameter = new DataSet();
                dataSetParameter.Tables.Add(dataTableParameter);
            }
            string myCommandText = sbCommandText.ToString();
            //2.get datatable
            DataTable dataTable = GetTreeViewDataTable(myCommandText, dataSetParameter);
            // A null result (failed query) or zero rows ends this branch of the recursion, leaving
            // the node as a leaf.
            if (dataTable != null && dataTable.Rows.Count != 0)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    //1.sql query datatable record field
                    string entitytype_id = dr["entitytype_id"].ToString();
                    string entitytype_name = dr["entitytype_name"].ToString();
                    //2.Add TreeNode
                    TreeNode tn = new TreeNode();
                    tn.Name = entitytype_id;
                    tn.Text = entitytype_name;
                    tnCollection.Add(tn);
                    // The row's position is used to find the node in tnCollection, and the
                    // recursion then loads that node's children.
                    int tnIndex = dataTable.Rows.IndexOf(dr);
                    //3.recursion
                    CreateNodesOfParent(entitytype_id, tnCollection[tnIndex].Nodes);
                }
            }
        }
        //查询数据表
        private static DataTable GetTreeViewDataTable(string myCommandText, DataSet dataSetParameter)
        {
            try
            {
                DataTable dataTable;
                // A null parameter set chooses the plain query call.
                if (dataSetParameter == null)
                {
                    dataTable = WebServiceSQLQuery.BySQLQuery(myCommandText);
                }
                else
                {
                    dataTable = WebServiceSQLQuery.BySQLQueryAndParameters(myCommandText, dataSetParameter);
                }
                return dataTable;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
