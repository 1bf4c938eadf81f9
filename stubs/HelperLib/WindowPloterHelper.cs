// Stand-in for the maker's helper library (CKB), written from its callers: plotting a window of a
// layout to a file, on the host API's plot engine. Not the maker's code.
using System.IO;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.PlottingServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.CadPloter
{
    public static class WindowPloterHelper
    {
        /// <summary>Plots the window of the layout, scaled to fit the device's media, to folder\fileName.</summary>
        public static void PlotWindowAsFile(Document doc, Layout layout, Extents2d window, string plotDeviceName, string canonicalMediaName, string outPutFolderPath, string outPutFileName)
        {
            PlotSettings plotSettings = new PlotSettings(layout.ModelType);
            plotSettings.CopyFrom(layout);
            PlotSettingsValidator validator = PlotSettingsValidator.Current;
            validator.SetPlotConfigurationName(plotSettings, plotDeviceName, canonicalMediaName);
            validator.SetPlotWindowArea(plotSettings, window);
            validator.SetPlotType(plotSettings, PlotType.Window);
            validator.SetUseStandardScale(plotSettings, true);
            validator.SetStdScaleType(plotSettings, StdScaleType.ScaleToFit);

            PlotInfo plotInfo = new PlotInfo { Layout = layout.ObjectId, OverrideSettings = plotSettings };
            new PlotInfoValidator { MediaMatchingPolicy = MatchingPolicy.MatchEnabled }.Validate(plotInfo);

            using (PlotEngine plotEngine = PlotFactory.CreatePublishEngine())
            using (PlotProgressDialog plotProgressDialog = new PlotProgressDialog(false, 1, true))
            {
                plotEngine.BeginPlot(plotProgressDialog, null);
                plotEngine.BeginDocument(plotInfo, doc.Name, null, 1, true, Path.Combine(outPutFolderPath, outPutFileName));
                plotEngine.BeginPage(new PlotPageInfo(), plotInfo, true, null);
                plotEngine.BeginGenerateGraphics(null);
                plotEngine.EndGenerateGraphics(null);
                plotEngine.EndPage(null);
                plotEngine.EndDocument(null);
                plotEngine.EndPlot(null);
            }
        }
    }
}
