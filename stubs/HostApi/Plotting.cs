// Stand-in for the CAD host's .NET API: plotting. The host's renderer and its plot devices are not
// rebuilt: the API keeps the settings it is given, knows one PDF device ("DWG to PDF POWER.pc5") with
// the ISO A0-A4 sheets in both orientations as its media, and PlotEngine writes a small one-page PDF
// naming the layout, window and media plotted. Not the host's code.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum PlotPaperUnit { Inches = 0, Millimeters = 1, Pixels = 2 }
    public enum PlotRotation { Degrees000 = 0, Degrees090 = 1, Degrees180 = 2, Degrees270 = 3 }
    public enum PlotType { Display = 0, Extents = 1, Limits = 2, View = 3, Window = 4, Layout = 5 }
    public enum StdScaleType { ScaleToFit = 0 }

    public class PlotSettingsValidator
    {
        internal const string PdfDevice = "DWG to PDF POWER.pc5";

        /// <summary>Sheet An is Sides[n] by Sides[n + 1] millimetres; turn 0 is landscape, 1 portrait.</summary>
        private static readonly int[] Sides = { 1189, 841, 594, 420, 297, 210 };

        /// <summary>The PDF device's media: "ISO_full_bleed_A3_(420.00_x_297.00_MM)" and the like, A0 to A4, both orientations.</summary>
        internal static readonly string[] PdfMedia = Enumerable.Range(0, 5).SelectMany(n => new[] { Media(n, 0), Media(n, 1) }).ToArray();
        private static string Media(int n, int turn) =>
            string.Format("ISO_full_bleed_A{0}_({1}.00_x_{2}.00_MM)", n, Sides[n + turn], Sides[n + 1 - turn]);

        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        public StringCollection GetPlotDeviceList() => new StringCollection { PdfDevice };

        public StringCollection GetCanonicalMediaNameList(PlotSettings plotSettings)
        {
            var list = new StringCollection();
            if (plotSettings.PlotConfigurationName == PdfDevice) list.AddRange(PdfMedia);
            return list;
        }

        /// <summary>Sets the device and, when one is named, its media; a device or media the system lacks is refused.</summary>
        public void SetPlotConfigurationName(PlotSettings plotSettings, string plotConfigurationName, string mediaName)
        {
            if (plotConfigurationName != PdfDevice) throw new Runtime.Exception(ErrorStatus.InvalidInput, "no plot device " + plotConfigurationName);
            plotSettings.PlotConfigurationName = plotConfigurationName;
            if (mediaName == null) return;
            if (!PdfMedia.Contains(mediaName)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "no media " + mediaName + " on " + plotConfigurationName);
            plotSettings.CanonicalMediaName = mediaName;
        }

        public void SetPlotWindowArea(PlotSettings plotSettings, Geometry.Extents2d window) { plotSettings.PlotWindowArea = window; }
        public void SetPlotPaperUnits(PlotSettings plotSettings, PlotPaperUnit units) { plotSettings.PlotPaperUnits = units; }
        public void SetPlotRotation(PlotSettings plotSettings, PlotRotation rotation) { plotSettings.PlotRotation = rotation; }
        public void SetUseStandardScale(PlotSettings plotSettings, bool useStandard) { plotSettings.UseStandardScale = useStandard; }
        public void SetStdScaleType(PlotSettings plotSettings, StdScaleType scaleType) { plotSettings.StdScaleType = scaleType; }
        public void SetPlotType(PlotSettings plotSettings, PlotType plotType) { plotSettings.PlotType = plotType; }
        /// <summary>Only matters when a page is shown; the stand-in shows none.</summary>
        public void SetZoomToPaperOnUpdate(PlotSettings plotSettings, bool zoomToPaper) { }
    }
}

namespace ZwSoft.ZwCAD.PlottingServices
{
    public enum ProcessPlotState { NotPlotting = 0, BackgroundPlotInProgress = 1, ForegroundPlotInProgress = 2 }
    public enum MatchingPolicy { MatchDisabled = 1, MatchEnabled = 2, MatchEnabledCustom = 3, MatchEnabledTmpCustom = 4 }
    public enum PlotMessageIndex { DialogTitle = 0, CancelJobButtonMessage = 1, CancelSheetButtonMessage = 2, StatusMsgString = 5 }

    public class PlotInfo
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        /// <summary>Set by PlotInfoValidator.Validate; a plot engine takes only validated plot infos.</summary>
        public PlotSettings ValidatedSettings { get; internal set; }
    }

    public class PlotInfoValidator
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }

        /// <summary>The layout must be a layout, and the settings (its own unless overridden) must name the device and one of its media.</summary>
        public void Validate(PlotInfo info)
        {
            var layout = info.Layout.IsNull ? null : info.Layout.Resolve() as Layout;
            if (layout == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "the plot info names no layout");
            PlotSettings settings = info.OverrideSettings ?? layout;
            if (!PlotSettingsValidator.Current.GetCanonicalMediaNameList(settings).Contains(settings.CanonicalMediaName))
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "no media " + settings.CanonicalMediaName + " on " + settings.PlotConfigurationName);
            info.ValidatedSettings = settings;
        }
    }

    public static class PlotFactory
    {
        public static ProcessPlotState ProcessPlotState { get; internal set; }
        public static PlotEngine CreatePublishEngine() => new PlotEngine();
    }

    public class PlotPageInfo { }

    /// <summary>The host's progress window; the stand-in shows none.</summary>
    public class PlotProgressDialog : IDisposable
    {
        public PlotProgressDialog(bool isPreview, int numberOfSheets, bool showCancelSheetButton) { }
        public void set_PlotMsgString(PlotMessageIndex index, string message) { }
        public int LowerPlotProgressRange { get; set; }
        public int UpperPlotProgressRange { get; set; }
        public int PlotProgressPos { get; set; }
        public bool IsVisible { get; set; }
        public void OnBeginPlot() { }
        public void OnEndPlot() { }
        public void OnBeginSheet() { }
        public void OnEndSheet() { }
        public void Dispose() { }
    }

    /// <summary>Plots one validated page to the file named in BeginDocument (".pdf" added when it has no extension), written at EndDocument.</summary>
    public class PlotEngine : IDisposable
    {
        private PlotInfo plotInfo;
        private string fileName;

        internal PlotEngine() { }

        public void BeginPlot(PlotProgressDialog dialog, object parameters) { PlotFactory.ProcessPlotState = ProcessPlotState.ForegroundPlotInProgress; }

        public void BeginDocument(PlotInfo info, string documentName, object parameters, int copies, bool plotToFile, string outputFileName)
        {
            if (info.ValidatedSettings == null) throw new Runtime.Exception(ErrorStatus.InvalidInput, "the plot info is not validated");
            if (!plotToFile) throw new Runtime.Exception(ErrorStatus.NotApplicable, "the stand-in plots to files only");
            // Callers build paths with '\', which is a separator on the host's system.
            fileName = outputFileName.Replace('\\', Path.DirectorySeparatorChar);
            if (Path.GetExtension(fileName).Length == 0) fileName += ".pdf";
        }

        public void BeginPage(PlotPageInfo pageInfo, PlotInfo info, bool lastPage, object parameters) { plotInfo = info; }
        public void BeginGenerateGraphics(object parameters) { }
        public void EndGenerateGraphics(object parameters) { }
        public void EndPage(object parameters) { }

        public void EndDocument(object parameters)
        {
            PlotSettings settings = plotInfo.ValidatedSettings;
            var window = settings.PlotWindowArea;
            WritePdf(fileName, new[]
            {
                "Layout: " + ((Layout)plotInfo.Layout.Resolve()).LayoutName,
                "Window: " + window.MinPoint + " - " + window.MaxPoint,
                "Media: " + settings.CanonicalMediaName,
            });
        }

        public void EndPlot(object parameters) { PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting; }
        public void Dispose() { PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting; }

        /// <summary>A one-page PDF showing the lines (parentheses and backslashes escaped, bytes outside ASCII as octal escapes).</summary>
        private static void WritePdf(string path, string[] lines)
        {
            string content = string.Concat(lines.Select((line, i) => "BT /F1 12 Tf 40 " + (800 - 20 * i) + " Td (" + Escape(line) + ") Tj ET\n"));
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "endstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new StringBuilder();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n").Append(offsets);
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }

        private static string Escape(string text) => string.Concat(Encoding.UTF8.GetBytes(text).Select(b =>
            b >= 128 ? "\\" + Convert.ToString(b, 8) : b == '(' || b == ')' || b == '\\' ? "\\" + (char)b : ((char)b).ToString()));
    }
}
