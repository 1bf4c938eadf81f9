using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

namespace PowerPlugin.Tests
{
    /// <summary>
    /// Tests on an order folder (D001_P001_Z001_测试工程) in a temporary work folder set in the tests' copy of
    /// WorkSpaceSet.xml; Dispose restores the setting and deletes the work folder.
    /// </summary>
    public abstract class OrderFolderTests : IDisposable
    {
        private readonly string work = Path.Combine(Path.GetTempPath(), "order-" + Guid.NewGuid().ToString("N"));
        private readonly string savedWorkSpaceSet = File.ReadAllText(WorkSpaceSetConfig.GetWorkSpaceSetConfigFilePath());
        protected readonly string order;

        protected OrderFolderTests()
        {
            order = Path.Combine(work, "D001_P001_Z001_测试工程");
            Directory.CreateDirectory(order);
            WorkSpaceSetConfig.WriteWorkSpaceFolderPathXml(work);
        }

        public virtual void Dispose()
        {
            File.WriteAllText(WorkSpaceSetConfig.GetWorkSpaceSetConfigFilePath(), savedWorkSpaceSet);
            Directory.Delete(work, true);
        }

        /// <summary>Saves the drawing into the order folder under this name and opens it in the host; returns the open drawing.</summary>
        protected Database OpenInOrder(Database db, string name)
        {
            string path = Path.Combine(order, name);
            db.SaveAs(path, DwgVersion.Current);
            HostSession.Run("OPEN " + path);
            return Application.DocumentManager.MdiActiveDocument.Database;
        }

        /// <summary>The plot window a stand-in PDF names, as written: first corner x, y, second corner x, y, rounded.</summary>
        protected static double[] PlotWindow(string pdf)
        {
            Match match = Regex.Match(File.ReadAllText(pdf), @"Window: \\\(([^,]+),([^\\]+)\\\) - \\\(([^,]+),([^\\]+)\\\)");
            return Enumerable.Range(1, 4).Select(i => Math.Round(double.Parse(match.Groups[i].Value, CultureInfo.InvariantCulture), 6)).ToArray();
        }

        /// <summary>Closes every open drawing without saving it.</summary>
        protected static void CloseDocuments()
        {
            foreach (Document doc in Application.DocumentManager) doc.CloseAndDiscard();
        }
    }
}
