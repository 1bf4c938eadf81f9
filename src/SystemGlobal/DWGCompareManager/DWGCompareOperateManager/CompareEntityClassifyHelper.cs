/*
 * Declares four public static parameterless methods named for adding, missing, modified and same
 * entities; none of their bodies contains a statement, so calling them changes nothing.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareOperateManager
{
    class CompareEntityClassifyHelper
    {
        public static void ClassifyForAdding()
        {

        }
        public static void ClassifyForMissing()
        {

        }
        public static void ClassifyForModified()
        {

        }
        public static void ClassifyForSame()
        {

        }
    }
}
