/*
 * Adds a right-click menu item for entities that, when clicked, sends the PLBDWL command to the
 * active document. Attach must run before Detach, because Detach removes the extension that Attach
 * stored in the static field.
 */
using System;
using ZwSoft.ZwCAD.Windows;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.BatchEntityMaterialBanding
{
    public class BatchEntityMaterialBandingContextMenu
    {
        private static ContextMenuExtension cme;

        public static void Attach()
        {
            cme = new ContextMenuExtension();
            MenuItem toACADMenuItem = new MenuItem("批量绑定物料(Cylaria)");
            toACADMenuItem.Click += new EventHandler(OnMenuCommand);
            cme.MenuItems.Add(toACADMenuItem);

            RXClass rxClass = RXObject.GetClass(typeof(Entity));
            Application.AddObjectContextMenuExtension(rxClass, cme);
        }
        public static void Detach()
        {
            RXClass rxClass = RXObject.GetClass(typeof(Entity));
            Application.RemoveObjectContextMenuExtension(rxClass, cme);
        }
        private static void OnMenuCommand(object o, EventArgs e)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // The command is queued on the command line, and the trailing space submits it like
            // pressing Enter.
            doc.SendStringToExecute("_.PLBDWL ", true, false, false);
        }        
    }
}
