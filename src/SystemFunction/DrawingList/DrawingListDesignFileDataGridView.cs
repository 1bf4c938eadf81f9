using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DataCommon;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Types;

using CKB.DotNet.ZwCAD.CSharpLib.Symbol;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZwSoft.ZwCAD.DatabaseServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Drawing;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.XData;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Table;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    internal class DrawingListDesignFileDataGridView
    {  
    }
}
