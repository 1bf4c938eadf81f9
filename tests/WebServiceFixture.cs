/*
 * Starts a local web service over a throwaway SQLite file and rewrites the plug-in's web service
 * settings to point every node at it, so the commands under test reach that database. The
 * constructor builds the schema, picks a free port, starts serving on a background thread and
 * saves the old settings. Sql and Query share Run for direct access, and Dispose restores the
 * settings, stops the server and deletes the file.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mono.Data.Sqlite;
using WebServiceStandIn;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace PowerPlugin.Tests
{
    /// <summary>
    /// The web service stand-in on a free port of 127.0.0.1 over a fresh SQLite file made from schema.sql, with
    /// the plug-in's WebServiceXml.xml pointing every node at it; Dispose stops it and restores the file.
    /// Sql/Query run SQL on the database directly, with ? placeholders bound to the values in order.
    /// </summary>
    public sealed class WebServiceFixture : IDisposable
    {
        /// <summary>
        /// Each node gets the server's base address followed by its own name.
        /// </summary>
        private static readonly string[] Nodes = { "WebServiceCommonSQLQuery", "CommonSQLExecute", "SummaryTableToDatabase",
            "WebServiceUpload", "WebServicePM", "HistoryVersion", "DownLoad", "WebServicePrintStatus" };
        private readonly string database = Path.GetTempFileName();
        private readonly string xml = WebServiceConfig.GetWebServiceConfigFilePath();
        private readonly string savedXml;
        private readonly WebServiceServer server;

        public WebServiceFixture()
        {
            Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Port 0 makes the system pick a free port; the probe is stopped so that the server
            // can bind that port.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new WebServiceServer(port, database);
            // The thread is a background thread, so serving does not keep the test process alive.
            new Thread(server.Serve) { IsBackground = true }.Start();
            savedXml = File.ReadAllText(xml);
            string url = "http://127.0.0.1:" + port + "/";
            File.WriteAllText(xml, "<WebService>" + string.Concat(Array.ConvertAll(Nodes, n => "<" + n + ">" + url + n + "</" + n + ">")) + "</WebService>");
        }

        public int Sql(string sql, params object[] values) => Run(sql, values, command => command.ExecuteNonQuery());

        public DataTable Query(string sql, params object[] values) => Run(sql, values, command =>
        {
            var table = new DataTable();
            new SqliteDataAdapter(command).Fill(table);
            return table;
        });

        private T Run<T>(string sql, object[] values, Func<SqliteCommand, T> run)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                var command = new SqliteCommand(sql, connection);
                // The parameters have no names, so they bind to the ? marks by position.
                foreach (object value in values) command.Parameters.Add(new SqliteParameter { Value = value });
                // Query fills its DataTable before the connection is disposed, so the table stays
                // readable afterwards.
                return run(command);
            }
        }

        public void Dispose()
        {
            File.WriteAllText(xml, savedXml);
            server.Dispose();
            File.Delete(database);
        }
    }
}
