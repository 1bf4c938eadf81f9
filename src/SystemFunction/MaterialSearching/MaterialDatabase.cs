/*
 * Searches three material tables for the material picker, with one SearchMaterialDataTable
 * overload per table chosen by argument count: five arguments for mm_material, three for
 * mm_setmaterial and two for mm_othermaterial. Each overload joins its table to mm_unit and keeps
 * only rows whose enable flag is -1. The selected columns are aliased to shared my_m_* names, so
 * the grid setup and the CAD copy code can read any result by the same column names. Every
 * non-empty argument appends an AND LIKE clause with a parameter wrapped in %, the SQL and
 * parameters go to the web service in one call, and any exception yields null.
 */
using System;
using System.Data;
using System.Text;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching
{
    class MaterialDatabase
    {
        /*
         * 1.单料
         */
        public static DataTable SearchMaterialDataTable(string mCode, string mName, string mDesc, string extendCode, string extendDesc)
        {
            // Single-material search over mm_material; the result has eight columns, including the
            // two extend columns that the other overloads lack.
            try
            {
                //1.sb output
                StringBuilder sbCommandText = new StringBuilder();
                //2.sql command
                sbCommandText.Append("select ma.m_id as my_m_id");
                sbCommandText.Append(",ma.m_code as my_m_code");
                sbCommandText.Append(",ma.m_name as my_m_name");
                sbCommandText.Append(",ma.m_desc as my_m_desc");
                sbCommandText.Append(",ma.extend_code as my_m_extend_code");
                sbCommandText.Append(",ma.extend_desc as my_m_extend_desc");
                sbCommandText.Append(",mu.unit_name as my_m_unit_name");
                sbCommandText.Append(",ma.remark as my_m_remark");
                sbCommandText.Append(" from mm_material ma");
                sbCommandText.Append(" inner join mm_unit mu on ma.unit_id=mu.unit_id");
                // The 1=1 condition lets every optional filter below start with " and", whether or
                // not earlier filters were added.
                sbCommandText.Append(" where 1=1");
                sbCommandText.Append(" and ma.ENABLE_FLAG =-1");
                //3.Prepared SQL
                DataTable dataTableParameter = new DataTable("Parameter");
                dataTableParameter.Columns.Add(new DataColumn("ParameterName", typeof(string)));
                dataTableParameter.Columns.Add(new DataColumn("ParameterValue", typeof(object)));
                // Only string.Empty skips a filter; a null argument still adds the clause, and its
                // pattern becomes "%%".
                if (mCode != string.Empty)
                {
                    sbCommandText.Append(" and m_code like @my_m_code");
                    // Substring match: mCode "A12" becomes "%A12%" and matches any code containing
                    // A12; filters combine with AND, so each added one narrows the result.
                    dataTableParameter.Rows.Add("@my_m_code", "%" + mCode + "%");
                }
                if (mName != string.Empty)
                {
                    sbCommandText.Append(" and m_name like @my_m_name");
                    dataTableParameter.Rows.Add("@my_m_name", "%" + mName + "%");
                }
                if (mDesc != string.Empty)
                {
                    sbCommandText.Append(" and m_desc like @my_m_desc");
                    dataTableParameter.Rows.Add("@my_m_desc", "%" + mDesc + "%");
                }
                if (extendCode != string.Empty)
                {
                    sbCommandText.Append(" and extend_code like @my_extend_code");
                    dataTableParameter.Rows.Add("@my_extend_code", "%" + extendCode + "%");
                }
                if (extendDesc != string.Empty)
                {
                    sbCommandText.Append(" and extend_desc like @my_extend_desc");
                    dataTableParameter.Rows.Add("@my_extend_desc", "%" + extendDesc + "%");
                }
                string myCommandText = sbCommandText.ToString();
                DataSet dataSetParameter = new DataSet();
                dataSetParameter.Tables.Add(dataTableParameter);
                DataTable dataTableMaterialFrmDSF = WebServiceSQLQuery.BySQLQueryAndParameters(myCommandText, dataSetParameter);
                return dataTableMaterialFrmDSF;
            }
            catch (Exception)
            {
                // Any exception, including a failed web-service call, returns null, which the
                // binding code treats the same as an empty result.
                return null;
            }
        }

        /*
         * 2.套料
         */
        public static DataTable SearchMaterialDataTable(string smCode, string smName, string smDesc)
        {
            // Set-material search over mm_setmaterial; it selects six columns and no extend
            // columns, so the grid and the copy code must use the six-column layout.
            try
            {
                //1.sb output
                StringBuilder sbCommandText = new StringBuilder();
                //2.sql command
                sbCommandText.Append("select sm.sm_id as my_m_id");
                sbCommandText.Append(",sm.sm_code as my_m_code");
                sbCommandText.Append(",sm.sm_name as my_m_name");
                sbCommandText.Append(",sm.sm_desc as my_m_desc");
                sbCommandText.Append(",mu.unit_name as my_m_unit_name");
                sbCommandText.Append(",sm.remark as my_m_remark");
                sbCommandText.Append(" from mm_setmaterial sm");
                sbCommandText.Append(" inner join mm_unit mu on sm.unit_id=mu.unit_id");
                sbCommandText.Append(" where 1=1");
                sbCommandText.Append(" AND sm.ENABLE_FLAG =-1");
                //3.Prepared SQL
                DataTable dataTableParameter = new DataTable("Parameter");
                dataTableParameter.Columns.Add(new DataColumn("ParameterName", typeof(string)));
                dataTableParameter.Columns.Add(new DataColumn("ParameterValue", typeof(object)));
                // Same rule as the single-material search: only an empty string skips the filter,
                // and each value is wrapped in % for a substring match.
                if (smCode != string.Empty)
                {
                    sbCommandText.Append(" and sm_code like @my_sm_code");
                    dataTableParameter.Rows.Add("@my_sm_code", "%" + smCode + "%");
                }
                if (smName != string.Empty)
                {
                    sbCommandText.Append(" and sm_name like @my_sm_name");
                    dataTableParameter.Rows.Add("@my_sm_name", "%" + smName + "%");
                }
                if (smDesc != string.Empty)
                {
                    sbCommandText.Append(" and sm_desc like @my_sm_desc");
                    dataTableParameter.Rows.Add("@my_sm_desc", "%" + smDesc + "%");
                }
                string myCommandText = sbCommandText.ToString();
                DataSet dataSetParameter = new DataSet();
                dataSetParameter.Tables.Add(dataTableParameter);
                DataTable dataTableTaoLiao = WebServiceSQLQuery.BySQLQueryAndParameters(myCommandText, dataSetParameter);
                return dataTableTaoLiao;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /*
         * 3.其他物料
         */
        public static DataTable SearchMaterialDataTable(string omName, string omDesc)
        {
            // Other-material search over mm_othermaterial; it has no code filter, and its
            // M_fullname column is aliased to my_m_desc so it fills the description slot.
            try
            {
                //1.sb output
                StringBuilder sbCommandText = new StringBuilder();
                //2.sql command
                sbCommandText.Append("SELECT");
                sbCommandText.Append(" mmo.m_id AS my_m_id ,");
                sbCommandText.Append(" mmo.m_code AS my_m_code ,");
                sbCommandText.Append(" mmo.M_name AS my_m_name ,");
                sbCommandText.Append(" mmo.M_fullname AS my_m_desc ,");
                sbCommandText.Append(" mmo.remark AS my_m_remark ,");
                sbCommandText.Append(" mmu.unit_name AS my_m_unit_name");
                sbCommandText.Append(" FROM");
                // The comma join, together with the unit_id equality in WHERE, gives the same rows
                // as an inner join on unit_id.
                sbCommandText.Append(" dbo.mm_othermaterial mmo ,");
                sbCommandText.Append(" dbo.MM_UNIT mmu");
                sbCommandText.Append(" WHERE");
                sbCommandText.Append(" mmo.unit_id = mmu.unit_id");
                sbCommandText.Append(" AND mmo.enable_flag = -1");
                // Unlike the other two overloads, this one also requires the unit row to be
                // enabled, so a material whose unit has a different enable flag is left out.
                sbCommandText.Append(" AND mmu.enable_flag = -1");
                //3.Prepared SQL
                DataTable dataTableParameter = new DataTable("Parameter");
                dataTableParameter.Columns.Add(new DataColumn("ParameterName", typeof(string)));
                dataTableParameter.Columns.Add(new DataColumn("ParameterValue", typeof(object)));
                if (omName != string.Empty)
                {
                    sbCommandText.Append(" and m_name like @my_m_name");
                    dataTableParameter.Rows.Add("@my_m_name", "%" + omName + "%");
                }
                if (omDesc != string.Empty)
                {
                    // The description filter matches against m_fullname, the column shown as
                    // my_m_desc.
                    sbCommandText.Append(" and m_fullname like @my_m_fullname");
                    dataTableParameter.Rows.Add("@my_m_fullname", "%" + omDesc + "%");
                }
                string myCommandText = sbCommandText.ToString();
                DataSet dataSetParameter = new DataSet();
                dataSetParameter.Tables.Add(dataTableParameter);
                DataTable dataTableMaterialFrmDSF = WebServiceSQLQuery.BySQLQueryAndParameters(myCommandText, dataSetParameter);
                return dataTableMaterialFrmDSF;
            }
            catch (Exception)
            {
                // Exceptions again return null rather than reaching the caller.
                return null;
            }
        }
    }
}
