// Stand-in for the CAD host's .NET API: palette sets. A palette set is a modeless window titled
// with its name that shows the controls added to it; docking is kept as a setting only. Not the
// host's code.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZwSoft.ZwCAD.Windows
{
    [Flags]
    public enum DockSides { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8 }

    [Flags]
    public enum PaletteSetStyles { ShowPropertiesMenu = 2, ShowAutoHideButton = 4, ShowCloseButton = 8, NameEditable = 16, ShowTabForSingle = 64 }

    public class PaletteSet
    {
        private readonly Form window = new Form();

        public PaletteSet(string name)
        {
            window.Text = name;
            window.ShowInTaskbar = false;
        }

        public string Name => window.Text;
        public bool Visible
        {
            get => window.Visible;
            set { if (value) window.Show(); else window.Hide(); }
        }
        public DockSides Dock { get; set; }
        public DockSides DockEnabled { get; set; }
        public Size Size { get => window.Size; set => window.Size = value; }
        public Size MinimumSize { get => window.MinimumSize; set => window.MinimumSize = value; }
        public PaletteSetStyles Style { get; set; }

        /// <summary>Shows the control as the palette's page, filling the window.</summary>
        public void Add(string name, Control control)
        {
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
        }
    }
}
