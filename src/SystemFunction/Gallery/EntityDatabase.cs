/*
 * Looks up a gallery entity by its id through the web service SQL query: its entity type name, its
 * name, its block flag, and its stored drawing file with content. Each method builds one SQL
 * string, turns a null id into an empty string and doubles each single quote, so O'Brien becomes
 * 'O''Brien'. Any exception from the query is swallowed and null is returned, which callers treat
 * the same as an empty result.
 */
using System;
using System.Text;
using System.Data;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    class EntityDatabase
    {
        public static DataTable GetEntityLayer(string entityId)
        {
            StringBuilder sqlStrBuilder = new StringBuilder();
            sqlStrBuilder.Append("select et.entitytype_name as entity_layer");
            // The entity type's name is returned under the alias entity_layer, and callers use it
            // as the layer name.
            sqlStrBuilder.Append(" from dwg_entity e,dwg_entitytype et");
            sqlStrBuilder.Append(" where");
            sqlStrBuilder.Append(" e.entitytype_id=et.entitytype_id");
            sqlStrBuilder.Append(" and e.entity_id='" + (entityId ?? string.Empty).Replace("'", "''") + "'");
            string sql = sqlStrBuilder.ToString();
            try
            {
                DataTable dt = WebServiceSQLQuery.BySQLQuery(sql);
                return dt;
            }
            catch (Exception)
            {
                return null;
            }

        }


        public static DataTable GetEntityName(string entityId)
        {
            string sql = "select entity_name from dwg_entity where entity_id='" + (entityId ?? string.Empty).Replace("'", "''") + "'";
            try
            {
                DataTable dt = WebServiceSQLQuery.BySQLQuery(sql);
                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }


        public static DataTable GetEntityFlag(string entityId)
        {
            string sql = "select block_flag from dwg_entity where entity_id='" + (entityId ?? string.Empty).Replace("'", "''") + "'";
            try
            {
                DataTable dt = WebServiceSQLQuery.BySQLQuery(sql);
                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }


        public static DataTable GetEntityBlockFile(string entityId)
        {
            StringBuilder sqlStrBuilder = new StringBuilder();
            sqlStrBuilder.Append("select f.file_guid,fc.file_content");
            sqlStrBuilder.Append(" from dwg_entity e");
            // Only files with thumbnail_flag 0 and delete_flag 0 are joined to their content, so
            // thumbnail rows are excluded. More than one matching file gives several rows.
            sqlStrBuilder.Append(" inner join dwg_file f on (e.entity_id=f.entity_id and f.thumbnail_flag=0)");
            sqlStrBuilder.Append(" inner join dwg_filecontent fc on (f.file_guid=fc.file_guid)");
            sqlStrBuilder.Append(" where");
            sqlStrBuilder.Append(" f.delete_flag=0");
            sqlStrBuilder.Append(" and e.entity_id='" + (entityId ?? string.Empty).Replace("'", "''") + "'");
            string sql = sqlStrBuilder.ToString();

            try
            {
                DataTable dt = WebServiceSQLQuery.BySQLQuery(sql);
                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
