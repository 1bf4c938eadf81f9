/*
 * Declares four public static parameterless methods named for colour setting of adding, missing,
 * modified and same entities; none of their bodies contains a statement.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareOperateManager
{
    class CompareEntityColorSetHelper
    {
        public static void SetForAdding()
        {

        }
        public static void SetForMissing()
        {

        }
        public static void SetForModified()
        {

        }
        public static void SetForSame()
        {

        }
    }
}
