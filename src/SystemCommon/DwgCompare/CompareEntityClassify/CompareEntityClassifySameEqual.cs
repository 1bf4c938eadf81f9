/*
 * Declares an internal class with no members, so it holds no state or behavior.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntityClassify
{
    internal class CompareEntityClassifySameEqual
    {
    }
}
