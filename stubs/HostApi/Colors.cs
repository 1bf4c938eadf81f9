// Stand-in for the CAD host's .NET API (colours): colour by layer, by block, by index or by RGB.
// Not the host's code.
using System.Globalization;

namespace ZwSoft.ZwCAD.Colors
{
    public enum ColorMethod { ByBlock = 193, ByLayer = 192, ByColor = 194, ByAci = 195, None = 200 }

    public sealed class Color
    {
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public System.Drawing.Color ColorValue { get; }
        private Color(ColorMethod method, short index, System.Drawing.Color value) { ColorMethod = method; ColorIndex = index; ColorValue = value; }

        public static Color FromColorIndex(ColorMethod method, short index)
        {
            short aci = method == ColorMethod.ByLayer ? (short)256 : method == ColorMethod.ByBlock ? (short)0 : index;
            return new Color(method, aci, IndexColor(aci));
        }
        public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, -1, System.Drawing.Color.FromArgb(red, green, blue));
        public static Color FromColor(System.Drawing.Color color) => FromRgb(color.R, color.G, color.B);
        public byte Red => ColorValue.R;
        public byte Green => ColorValue.G;
        public byte Blue => ColorValue.B;

        /// <summary>
        /// Only indexes 1 to 6 and 8 get their own colour here, and every other index, such as 9 to
        /// 255, gives White, whereas the host gives each ACI index its palette RGB value.
        /// </summary>
        private static System.Drawing.Color IndexColor(short index)
        {
            switch (index)
            {
                case 1: return System.Drawing.Color.Red;
                case 2: return System.Drawing.Color.Yellow;
                case 3: return System.Drawing.Color.Lime;
                case 4: return System.Drawing.Color.Cyan;
                case 5: return System.Drawing.Color.Blue;
                case 6: return System.Drawing.Color.Magenta;
                case 8: return System.Drawing.Color.Gray;
                default: return System.Drawing.Color.White;
            }
        }

        public override bool Equals(object obj) => obj is Color c && c.ColorMethod == ColorMethod && c.ColorIndex == ColorIndex && c.ColorValue.ToArgb() == ColorValue.ToArgb();
        public override int GetHashCode() => ColorValue.ToArgb() ^ ColorIndex;
        public override string ToString() => ColorMethod == ColorMethod.ByColor
            ? string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", Red, Green, Blue)
            : ColorMethod == ColorMethod.ByLayer ? "BYLAYER" : ColorMethod == ColorMethod.ByBlock ? "BYBLOCK" : ColorIndex.ToString(CultureInfo.InvariantCulture);

        internal string Save() => ToString();
        internal static Color Load(string text)
        {
            if (string.IsNullOrEmpty(text) || text == "BYLAYER") return FromColorIndex(ColorMethod.ByLayer, 256);
            if (text == "BYBLOCK") return FromColorIndex(ColorMethod.ByBlock, 0);
            var parts = text.Split(',');
            return parts.Length == 3 ? FromRgb(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2]))
                : FromColorIndex(ColorMethod.ByAci, short.Parse(text, CultureInfo.InvariantCulture));
        }
    }
}
