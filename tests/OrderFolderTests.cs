using System;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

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
    }
}
