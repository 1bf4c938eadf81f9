/*
 * Declares a class with no members, so it holds no state or behavior.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntitySetColor
{
    class Class1
    {
    }
}
