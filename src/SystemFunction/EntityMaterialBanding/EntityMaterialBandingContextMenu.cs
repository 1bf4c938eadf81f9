/*
 * Adds the menu item "绑定物料(Cylaria)" to the CAD object context menu for every Entity. Clicking it
 * sends the BDWL command line to the active document. Attach and Detach must be called as a pair,
 * and Detach needs the instance that Attach created.
 */
using System;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding
{
    public class EntityMaterialBandingContextMenu
    {
        /// <summary>
        /// Holds the single extension between Attach and Detach. Detach passes this same instance
        /// to the removal call, so it must not run before Attach.
        /// </summary>
        static ZwSoft.ZwCAD.Windows.ContextMenuExtension cme;

        /// <summary>
        /// 绑定函数(需要加载到ctor方法中)
        /// </summary>
        public static void Attach()
        {
            cme = new ZwSoft.ZwCAD.Windows.ContextMenuExtension();

            ZwSoft.ZwCAD.Windows.MenuItem bdwl = new ZwSoft.ZwCAD.Windows.MenuItem("绑定物料(Cylaria)");
            bdwl.Click += OnMenuCommand;
            cme.MenuItems.Add(bdwl);

            // The menu is registered on the Entity class, so it shows when any selected entity is
            // right-clicked.
            RXClass rxClass = RXObject.GetClass(typeof(Entity));
            Application.AddObjectContextMenuExtension(rxClass, cme);
        }

        /// <summary>
        /// 断开函数(需要加载到dtor方法中)
        /// </summary>
        public static void Detach()
        {
            RXClass rxClass = RXObject.GetClass(typeof(Entity));
            Application.RemoveObjectContextMenuExtension(rxClass, cme);
        }

        /// <summary>
        /// 菜单函数
        /// </summary>
        private static void OnMenuCommand(Object o, EventArgs e)
        {
            Document zwDocument = Application.DocumentManager.MdiActiveDocument;
            // The command is queued rather than run inside the click handler. The trailing space
            // acts as Enter, and the arguments mean: activate the document, do not wrap up an
            // inactive document, and do not echo the command.
            zwDocument.SendStringToExecute("_.BDWL ", true, false, false);
        }
    }
}
