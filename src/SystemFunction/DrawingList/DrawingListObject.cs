/*
 * Declares an internal class with no members in the drawing list namespace.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    internal class DrawingListObject
    {       
    }
}
