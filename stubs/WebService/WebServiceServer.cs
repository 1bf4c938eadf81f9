// Stand-in for the company's web services: `WebService.exe --port N --db file` answers
// http://127.0.0.1:N/<Node>/<Method> with the methods the plug-in calls (WebServiceMethods), on a SQLite
// database made from schema.sql. Wire format (both ends are ours; the client is the helper library's
// DynamicWebService): the request body is the argument array and the answer the result, each in .NET binary
// serialization; a failing method answers status 500 with its error message as UTF-8 text.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace WebServiceStandIn
{
    public sealed class WebServiceServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly WebServiceMethods methods;

        public WebServiceServer(int port, string databasePath)
        {
            methods = new WebServiceMethods(databasePath);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
        }

        public static int Main(string[] args)
        {
            int port = Array.IndexOf(args, "--port");
            int db = Array.IndexOf(args, "--db");
            if (port < 0 || db < 0 || port + 1 >= args.Length || db + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: WebService.exe --port N --db file.sqlite");
                return 2;
            }
            using (var server = new WebServiceServer(int.Parse(args[port + 1]), args[db + 1]))
            {
                Console.WriteLine("web services on http://127.0.0.1:" + args[port + 1] + "/");
                server.Serve();
            }
            return 0;
        }

        /// <summary>Answers the requests one at a time until the server is disposed.</summary>
        public void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var formatter = new BinaryFormatter();
            byte[] body;
            try
            {
                string name = context.Request.Url.Segments.Last();
                MethodInfo method = typeof(WebServiceMethods).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method == null) throw new Exception("没有方法“" + name + "”");
                object[] args = (object[])formatter.Deserialize(context.Request.InputStream);
                var result = new MemoryStream();
                formatter.Serialize(result, new object[] { method.Invoke(methods, args) });
                body = result.ToArray();
            }
            catch (Exception ex)
            {
                Exception error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                context.Response.StatusCode = 500;
                body = Encoding.UTF8.GetBytes(error.Message);
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
            methods.Close();
        }
    }
}
