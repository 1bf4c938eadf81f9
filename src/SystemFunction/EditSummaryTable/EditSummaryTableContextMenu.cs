/*
 * Adds a right-click menu item for block references in the CAD application, and clicking it queues
 * the BJCLQC command on the active drawing. Attach creates the menu extension and keeps it in a
 * static field. Detach removes that same instance, so it needs Attach to have run first.
 */
using System;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Windows;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    public class EditSummaryTableContextMenu
    {
        /// <summary>
        /// Shared by Attach and Detach. The removal only matches if it is the same instance that
        /// was registered.
        /// </summary>
        private static ContextMenuExtension cme;

        // To attach the menu...
        public static void Attach()
        {
            cme = new ContextMenuExtension();
            MenuItem mi = new MenuItem("编辑材料清册(Cylaria)");
            mi.Click += OnMenuCommand;
            cme.MenuItems.Add(mi);

            // Registering against the BlockReference runtime class limits the item to menus opened
            // on block references.
            RXClass rxc = RXObject.GetClass(typeof(BlockReference));
            ZwSoft.ZwCAD.ApplicationServices.Application.AddObjectContextMenuExtension(rxc, cme);
        }

        // To detach the menu...
        public static void Detach()
        {
            RXClass rxc = RXObject.GetClass(typeof(BlockReference));
            ZwSoft.ZwCAD.ApplicationServices.Application.RemoveObjectContextMenuExtension(rxc, cme);
        }

        // The event handler itself
        static void OnMenuCommand(Object o, EventArgs e)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // The trailing space acts as Enter and submits the command. The command is queued and
            // runs after this handler returns, not inside it.
            doc.SendStringToExecute("_.BJCLQC ", true, false, false);
        }
    }
}
