/*
 * Declares the internal DrawingListGenerateHelper class, which has no fields or methods and so
 * does no work.
 */
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZwSoft.ZwCAD.DatabaseServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    internal class DrawingListGenerateHelper
    {
    }
}
