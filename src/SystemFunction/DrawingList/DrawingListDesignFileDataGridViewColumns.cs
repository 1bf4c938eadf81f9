/*
 * Declares an internal class with no members in the drawing list namespace.
 */
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    internal class DrawingListDesignFileDataGridViewColumns
    {  
    }
}
