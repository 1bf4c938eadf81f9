/*
 * Declares the internal DrawingListDesignFileDataGridView class in the drawing list namespace. As
 * written it has no members, so it holds no state and does nothing.
 */
using System.Windows.Forms;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

using CKB.DotNet.ZwCAD.CSharpLib.Symbol;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZwSoft.ZwCAD.DatabaseServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    internal class DrawingListDesignFileDataGridView
    {  
    }
}
