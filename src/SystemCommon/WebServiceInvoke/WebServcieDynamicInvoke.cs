/*
 * Calls a web service method by looking up its URL under a configured element name. It then hands
 * the URL, the method name and the arguments to a dynamic web-service helper from an external
 * library.
 */
using System;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke
{
    public class WebServcieDynamicInvoke
    {
        /// <summary>
        /// 动态调用WebService，并执行指定的方法
        /// </summary>
        /// <param name="webServiceConfigureNodeName">WebServiceXml调用路径配置文件WebServiceXml.xml中指定的节点名</param>
        /// <param name="webServiceMethordName">要执行WebService方法名</param>
        /// <param name="args">要执行WebService方法名所需要的参数</param>
        /// <returns>WebService执行webServiceMethordName方法所返回的 object 返回值</returns>
        public static object InvokeWebServiceMethord(string webServiceConfigureNodeName, string webServiceMethordName, object[] args)
        {
            try
            {
                object obj = null;
                string url = WebServiceConfig.GetURLByName(webServiceConfigureNodeName);
                // An empty URL, from a missing config file or element, skips the call and returns
                // null rather than throwing.
                if (!string.IsNullOrEmpty(url))
                {
                    obj = CKB.DotNet.CSharpLib.WebServiceHandler.DynamicWebService.InvokeWebService(url, webServiceMethordName, args);
                }
                return obj;
            }
            catch (Exception ex)
            {

                // Any failure is rethrown as a plain Exception whose message is the full text of
                // the original, including its stack trace.
                throw new Exception(ex.ToString());
            }
        }
    }
}
