/*
 * Declares an empty internal class with no members.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using System.Windows.Forms;
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    internal class SummaryMaterialLoadHelper
    {
    }
}
