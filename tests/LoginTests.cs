/*
 * Tests the DL login command against users inserted into a test web service. A correct login is
 * written to the local login XML and resolves to its user id. A second login with a wrong
 * password, from a form that opens showing the saved name, resolves to -1. The login XML is shared
 * local state, so its text is kept first and written back in finally.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Login;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.UserIdManager;

namespace PowerPlugin.Tests
{
    public class LoginTests
    {
        [Fact]
        public void DlSavesTheLoginAndGetUserIdFindsItsUser()
        {
            // A drawing is opened for the command to run in.
            HostSession.NewDrawing();
            string xml = LoginConfig.GetLoginXmlPath();
            string saved = File.ReadAllText(xml);
            try
            {
                using (var server = new WebServiceFixture())
                {
                    // DES-CBC with key and IV "KEY_HERE", Base64 (made with openssl): zhangsan/secret and lisi/wrong.
                    server.Sql("INSERT INTO snsj_def_user VALUES (7, ?, ?), (8, ?, ?)",
                        "4xtUl3wA2TpG3UpZh5BS8Q==", "+v3JRwTrtOM=", "oEjVagbeNPQ=", "msSpyR2ONX0=");

                    using (var dialogs = new Dialogs().On<LoginForm>(f =>
                    {
                        Dialogs.Find<TextBox>(f, "textBox_UserName").Text = "zhangsan";
                        Dialogs.Find<TextBox>(f, "textBox_PassWord").Text = "secret";
                        Dialogs.Click(f, "button_Ok");
                    }))
                    {
                        HostSession.Run("DL");
                        Assert.True(dialogs.Done);
                    }
                    XElement login = XDocument.Parse(File.ReadAllText(xml)).Root;
                    Assert.Equal("zhangsan", (string)login.Element("UserName"));
                    Assert.Equal("secret", (string)login.Element("PassWord"));
                    // Read back from the XML just written: zhangsan is user 7.
                    Assert.Equal(7, GetUserId.ByLocalLoginFile());

                    string shownOnOpen = null;
                    using (var dialogs = new Dialogs().On<LoginForm>(f =>
                    {
                        shownOnOpen = Dialogs.Find<TextBox>(f, "textBox_UserName").Text;
                        // Only the password changes; the name stays as shown, so the file now
                        // pairs zhangsan with a wrong password.
                        Dialogs.Find<TextBox>(f, "textBox_PassWord").Text = "wrong";
                        Dialogs.Click(f, "button_Ok");
                    }))
                    {
                        HostSession.Run("DL");
                        Assert.True(dialogs.Done);
                    }
                    Assert.Equal("zhangsan", shownOnOpen);
                    // -1 means the saved login no longer matches any user.
                    Assert.Equal(-1, GetUserId.ByLocalLoginFile());
                }
            }
            finally
            {
                File.WriteAllText(xml, saved);
            }
        }
    }
}
