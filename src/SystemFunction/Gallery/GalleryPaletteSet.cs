/*
 * Builds the gallery palette set: a titled palette holding one GalleryUserControl. It is shown
 * docked on the left, may dock on the left or right, and is sized 1000 by 1000 with a 500 by 500
 * minimum.
 */
using ZwSoft.ZwCAD.Windows;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    public class GalleryPaletteSet
    {
        /// <summary>
        /// Each call creates a new control and a new palette set; neither is kept for reuse.
        /// </summary>
        public static void AddPaletteSet()
        {
            GalleryUserControl galleryUserControl = new GalleryUserControl();
            PaletteSet ps = new PaletteSet("规划设计图库");
            ps.Visible = true;
            ps.Dock = DockSides.Left;
            ps.DockEnabled = DockSides.Left | DockSides.Right;
            ps.Size = new System.Drawing.Size(1000, 1000);
            ps.MinimumSize = new System.Drawing.Size(500, 500);
            // The styles are flags, combined in one assignment so that all five are in effect.
            ps.Style = PaletteSetStyles.ShowTabForSingle | PaletteSetStyles.NameEditable | PaletteSetStyles.ShowAutoHideButton |
                PaletteSetStyles.ShowPropertiesMenu | PaletteSetStyles.ShowCloseButton;
            ps.Add("规划设计图库", galleryUserControl);
        }
    }
}
