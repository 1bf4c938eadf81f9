// Stand-in for the maker's helper library (CKB), written from its callers: the plot devices of the
// system and their media, on the host API. Not the maker's code.
using ZwSoft.ZwCAD.DatabaseServices;

namespace CKB.DotNet.ZwCAD.CSharpLib.Plot
{
    public static class AcadPlotDevice
    {
        public static bool PlotDeviceIsExsitsInCurrentSystem(string plotDeviceName)
        {
            return PlotSettingsValidator.Current.GetPlotDeviceList().Contains(plotDeviceName);
        }

        /// <summary>Whether the device is there and lists this canonical media name.</summary>
        public static bool PlotPaperSizeIsExsitsInCurrentSystem(string plotDeviceName, string canonicalMediaName)
        {
            if (!PlotDeviceIsExsitsInCurrentSystem(plotDeviceName)) return false;
            using (PlotSettings plotSettings = new PlotSettings(true))
            {
                PlotSettingsValidator.Current.SetPlotConfigurationName(plotSettings, plotDeviceName, null);
                return PlotSettingsValidator.Current.GetCanonicalMediaNameList(plotSettings).Contains(canonicalMediaName);
            }
        }
    }
}
