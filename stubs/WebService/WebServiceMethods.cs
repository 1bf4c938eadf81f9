// Stand-in for the company's web services: the methods the plug-in calls, each doing its work on the SQLite
// database made from schema.sql, attached as dbo to an in-memory main database, so that `dbo.X` and X both
// name its tables. WebServiceServer answers them over HTTP.
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

namespace WebServiceStandIn
{
    public class WebServiceMethods
    {
        private readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");

        public WebServiceMethods(string databasePath)
        {
            connection.Open();
            Command("ATTACH DATABASE @file AS dbo", "@file", databasePath).ExecuteNonQuery();
        }

        internal void Close() => connection.Close();

        /// <summary>Runs the SQL as sent, binding each row (ParameterName, ParameterValue) of the "Parameter" table.</summary>
        public DataTable GetDataTableOfSQLQuery(string sql, DataSet parameters)
        {
            SqliteCommand command = Command(sql);
            if (parameters != null && parameters.Tables.Contains("Parameter"))
                foreach (DataRow row in parameters.Tables["Parameter"].Rows)
                    command.Parameters.AddWithValue((string)row["ParameterName"], row["ParameterValue"]);
            return Table(command);
        }

        /// <summary>Runs the SQL; returns the number of rows it changed.</summary>
        public int ExecuteSqlString(string sql) => Command(sql).ExecuteNonQuery();

        /// <summary>Stores the rows of the "SummaryTable" table; a row with the same ROW_GUID is replaced.</summary>
        public bool UploadMaterialBill(DataSet bill)
        {
            Store("PM_MATERIAL_BILL", bill.Tables["SummaryTable"]);
            return true;
        }

        /// <summary>Stores the rows of the "DwgCompare" table, file contents included.</summary>
        public bool UploadFileVersionData(DataTable files)
        {
            Store("FILE_VERSION_DATA", files);
            return true;
        }

        /// <summary>The earlier orders of the order's project, the latest first.</summary>
        public DataTable GetPreviousVersionSJ(string danJu) => Table(Command(
            "SELECT p.* FROM PM_DESIGN p, PM_DESIGN c WHERE c.DJ_NO = @dj AND p.PROJECT_ID = c.PROJECT_ID"
            + " AND p.DESIGN_ID < c.DESIGN_ID ORDER BY p.DESIGN_ID DESC", "@dj", danJu));

        public object[][] GetDWGFileList(string danJu) => Files(danJu, "DWG", "FILE_ID");

        public object[][] GetDWGSplitFileList(string danJu) => Files(danJu, "SPLIT", "FILE_ID");

        public object[][] GetModifiedDesignDxfFile(string danJu) => Files(danJu, "DXF", "FILE_PATH");

        /// <summary>Marks the order printed.</summary>
        public void UpdatePrintStatus(string danJu) =>
            Command("UPDATE PM_DESIGN SET PRINT_FLAG = -1 WHERE DJ_NO = @dj", "@dj", danJu).ExecuteNonQuery();

        /// <summary>The order's stored files of one kind, as rows {id or path, file name, content}.</summary>
        private object[][] Files(string danJu, string kind, string first)
        {
            DataTable files = Table(Command("SELECT " + first + ", FILE_NAME, FILE_CONTENT FROM DJ_FILE"
                + " WHERE DJ_NO = @dj AND FILE_KIND = @kind ORDER BY FILE_ID", "@dj", danJu, "@kind", kind));
            return files.Rows.Cast<DataRow>().Select(row => row.ItemArray).ToArray();
        }

        /// <summary>Inserts the rows by column name; a row whose primary key is already there is replaced.</summary>
        private void Store(string table, DataTable rows)
        {
            string[] names = rows.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray();
            string sql = "INSERT OR REPLACE INTO " + table + " (" + string.Join(", ", names) + ") VALUES ("
                + string.Join(", ", names.Select(name => "@" + name)) + ")";
            foreach (DataRow row in rows.Rows)
            {
                SqliteCommand command = Command(sql);
                foreach (string name in names) command.Parameters.AddWithValue("@" + name, row[name]);
                command.ExecuteNonQuery();
            }
        }

        private SqliteCommand Command(string sql, params object[] namesAndValues)
        {
            var command = new SqliteCommand(sql, connection);
            for (int i = 0; i < namesAndValues.Length; i += 2)
                command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
            return command;
        }

        private static DataTable Table(SqliteCommand command)
        {
            var table = new DataTable("Table");
            new SqliteDataAdapter(command).Fill(table);
            return table;
        }
    }
}
