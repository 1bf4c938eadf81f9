/*
 * Declares a class in this namespace with no members.
 */
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class SummaryMaterialTableRowOperateHelper
    {
    }
}
