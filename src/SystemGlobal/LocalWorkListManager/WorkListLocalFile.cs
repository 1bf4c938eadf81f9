/*
 * Declares an empty internal class with no members or behavior.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.LocalWorkListManager
{
    class WorkListLocalFile
    {
    }
}
