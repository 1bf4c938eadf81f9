/*
 * Calls the UpdatePrintStatus method of the WebServicePrintStatus web service with the given
 * document number.
 */
using System;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.WebServiceManager
{
    /// <summary>
    /// 更新打印状态
    /// </summary>
    public class UpdatePrintStatusHelper
    {
        /// <summary>
        /// 更新打印状态
        /// </summary>
        /// <param name="danJuBianHao"></param>
        public static void UpdatePrintStatus(string danJuBianHao)
        {
            try
            {
                string myWEBServiceName = "WebServicePrintStatus";
                string myMethordName = "UpdatePrintStatus";
                object[] myPara = new object[] { danJuBianHao };

                // Any return value of the call is discarded.
                WebServcieDynamicInvoke.InvokeWebServiceMethord(myWEBServiceName, myMethordName, myPara);

            }
            catch (Exception ex)
            {
                // The rethrown message is the full ToString of the original exception, including
                // its stack trace.
                throw new Exception(ex.ToString());
            }
        }
    }
}
