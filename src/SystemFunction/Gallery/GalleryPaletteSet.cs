using ZwSoft.ZwCAD.Windows;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    /// <summary>
    /// Builds the docked gallery palette that holds the symbol browser.
    /// </summary>
    public class GalleryPaletteSet
    {
        public static void AddPaletteSet()
        {
            GalleryUserControl galleryUserControl = new GalleryUserControl();
            PaletteSet ps = new PaletteSet("规划设计图库");
            ps.Visible = true;
            ps.Dock = DockSides.Left;
            ps.DockEnabled = DockSides.Left | DockSides.Right;
            ps.Size = new System.Drawing.Size(1000, 1000);
            ps.MinimumSize = new System.Drawing.Size(500, 500);
            // Each assignment replaces the last one, so only ShowCloseButton is in effect.
            ps.Style = PaletteSetStyles.ShowTabForSingle;
            ps.Style = PaletteSetStyles.NameEditable;
            ps.Style = PaletteSetStyles.ShowAutoHideButton;
            ps.Style = PaletteSetStyles.ShowPropertiesMenu;
            ps.Style = PaletteSetStyles.ShowCloseButton;
            ps.Add("规划设计图库", galleryUserControl);
        }
    }
}
