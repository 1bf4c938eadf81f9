// Replacement for the helper library's DynamicWebService, written from its callers: instead of building a
// SOAP proxy it calls the web service stand-in (stubs/WebService): posts the argument array, binary-serialized,
// to <url>/<method> and returns the deserialized result; a failing method's error message is thrown here.
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace CKB.DotNet.CSharpLib.WebServiceHandler
{
    public static class DynamicWebService
    {
        public static object InvokeWebService(string url, string methodName, object[] args)
        {
            var formatter = new BinaryFormatter();
            var request = new MemoryStream();
            formatter.Serialize(request, args);
            using (var client = new WebClient())
            {
                try
                {
                    byte[] answer = client.UploadData(url.TrimEnd('/') + "/" + methodName, request.ToArray());
                    return ((object[])formatter.Deserialize(new MemoryStream(answer)))[0];
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    using (var reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    {
                        throw new Exception(reader.ReadToEnd());
                    }
                }
            }
        }
    }
}
