/*
 * Checks the status-bar text for an agent service that is absent, stopped or running, and that the
 * manual link opens the help window.
 */
using System.Linq;
using System.Windows.Forms;
using MelteMex;
using Xunit;

namespace Tests
{
    public class FormMainTests : Machine
    {
        [Theory]
        [InlineData(null, "GALDELIO 更新客户端服务未安装。")]
        [InlineData("Stopped", "GALDELIO 更新客户端服务未运行。")]
        [InlineData("Running", "GALDELIO 更新客户端服务运行中。")]
        public void StatusBarShowsTheServiceState(string status, string message)
        {
            if (status != null)
            {
                RegisterService("GaldelioUpdateAgent", status);
            }
            using (Window window = new Window())
            {
                // The test polls rather than reading once, since the text may be set after the
                // window opens.
                Window.Until(() => window.Text("service_status") == message);
            }
        }

        [Fact]
        public void ManualLinkOpensTheManual()
        {
            using (Window window = new Window())
            {
                LinkLabel link = window.Get<LinkLabel>("manual_link_label");
                window.Raise("manual_link_label", "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                Form manual = Application.OpenForms.OfType<ManualForm>().Single();
                Assert.Equal("使用说明", manual.Text);
                Assert.True(manual.Visible);
                // Closing the manual keeps it out of Application.OpenForms, where a later Single
                // over ManualForm would find it.
                manual.Close();
            }
        }
    }
}
