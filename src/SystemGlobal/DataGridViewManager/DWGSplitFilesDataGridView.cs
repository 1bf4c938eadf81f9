/*
 * Declares a class with no fields, properties or methods.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    class DWGSplitFilesDataGridView
    {
    }
}
