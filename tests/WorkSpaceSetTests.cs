/*
 * Runs the GZKJ command twice through its WorkSpaceSetForm dialog to check that OK writes the
 * typed folder to the workspace configuration file and Cancel leaves it unchanged. The file's
 * original text is read first and written back at the end.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.WorkSpaceSet;

namespace PowerPlugin.Tests
{
    public class WorkSpaceSetTests
    {
        [Fact]
        public void GzkjOkSavesTheTypedFolderAndCancelKeepsIt()
        {
            HostSession.NewDrawing();
            string xml = WorkSpaceSetConfig.GetWorkSpaceSetConfigFilePath();
            string saved = File.ReadAllText(xml);
            try
            {
                // The handler passed to On fills the folder box and presses OK once the form is
                // shown; Done is asserted after the command to confirm it ran.
                using (var dialogs = new Dialogs().On<WorkSpaceSetForm>(f =>
                {
                    Dialogs.Find<TextBox>(f, "textBox_WorkSpaceFolder").Text = "/tmp/work folder";
                    Dialogs.Click(f, "button_Ok");
                }))
                {
                    HostSession.Run("GZKJ");
                    Assert.True(dialogs.Done);
                }
                Assert.Equal("/tmp/work folder", WorkSpaceSetConfig.ReadWorkSpaceFolderPathXml());

                string shownOnOpen = null;
                using (var dialogs = new Dialogs().On<WorkSpaceSetForm>(f =>
                {
                    // Reading the box before editing it shows that the form opens with the folder
                    // saved by the first run.
                    shownOnOpen = Dialogs.Find<TextBox>(f, "textBox_WorkSpaceFolder").Text;
                    Dialogs.Find<TextBox>(f, "textBox_WorkSpaceFolder").Text = "/elsewhere";
                    Dialogs.Click(f, "button_Cancel");
                }))
                {
                    HostSession.Run("GZKJ");
                    Assert.True(dialogs.Done);
                }
                Assert.Equal("/tmp/work folder", shownOnOpen);
                Assert.Equal("/tmp/work folder", WorkSpaceSetConfig.ReadWorkSpaceFolderPathXml());
            }
            finally
            {
                // Writing back the saved text keeps this test's folder out of later tests that
                // read the same file, even when an assert fails.
                File.WriteAllText(xml, saved);
            }
        }
    }
}
