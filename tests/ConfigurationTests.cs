/*
 * Drives the configuration window through the Window helper over a cua.ini written before each
 * test. The tests check how every key loads into its control, what Save writes and when it asks to
 * restart the agent service, and that every failed check leaves the file unchanged. They also
 * check how the speed switch and the title bar respond.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The configuration tool's cua.ini: loading it, checking and saving it, restarting the service.
    /// </summary>
    public class ConfigurationTests : Machine
    {
        private static readonly string CuaIni = Path.Combine(Windows, "INF", "cua.ini");
        private static readonly string LogDir = Environment.GetEnvironmentVariable("tmp");

        /// <summary>
        /// The file holds a scheme-prefixed server with a port, then a second server after a comma,
        /// a speed in bytes and a log size whose unit each test chooses; its lines end in CRLF.
        /// </summary>
        private static void WriteCuaIni(string maxFileSize)
        {
            File.WriteAllText(CuaIni, "[Service]\r\nListenPort=9090\r\nTargetServer=https://updates.example.org:8443,backup.example.org\r\n" +
                "Protocol=HTTP\r\nSpeedLimitation=yes\r\nHighestSpeed=204800\r\nProxyEnable=yes\r\nProxyServer=proxy.example.org:3128\r\n" +
                "[CuaLog]\r\nLogFileDir=" + LogDir + "\r\nVerbose=yes\r\nMaxFileSize=" + maxFileSize + "\r\n");
        }

        /// <summary>
        /// The expected values trace back to WriteCuaIni. The first server entry splits into host
        /// and port with its scheme dropped, and the protocol comes from the Protocol key rather
        /// than the scheme. HighestSpeed 204800 shows as 200 because 204800 / 1024 = 200, and
        /// SpeedLimitation=yes sets the switch label to 开.
        /// </summary>
        private static void AssertLoaded(Window window, string logSize)
        {
            Assert.Equal("9090", window.Text("cua_port"));
            Assert.Equal("updates.example.org", window.Text("cus_address"));
            Assert.Equal("8443", window.Text("server_port"));
            Assert.Equal("HTTP", window.Text("protocol_list"));
            Assert.Equal("开", window.Text("toggle_switch_label"));
            Assert.Equal("200", window.Text("speed_limit"));
            Assert.Equal(LogDir, window.Text("log_path"));
            Assert.True(window.Get<CheckBox>("log_verbose").Checked);
            Assert.Equal(logSize, window.Text("log_size"));
        }

        /// <summary>
        /// Types into the client port and back, as a user does, so that the window counts as modified.
        /// </summary>
        private static void Modify(Window window)
        {
            window.Get<TextBox>("cua_port").Text = "9091";
            window.Get<TextBox>("cua_port").Text = "9090";
        }

        /// <summary>
        /// 20480KB gives 20480 / 1024 = 20, 30MB is read as 30, and a bare 41943040 is taken as
        /// bytes, so 41943040 / 1048576 = 40.
        /// </summary>
        [Theory]
        [InlineData("20480KB", "20")]
        [InlineData("30MB", "30")]
        [InlineData("41943040", "40")]
        public void LoadsEveryKeyOfCuaIni(string maxFileSize, string logSize)
        {
            WriteCuaIni(maxFileSize);
            using (Window window = new Window())
            {
                AssertLoaded(window, logSize);
            }
        }

        [Theory]
        [InlineData("Stopped")]
        [InlineData("Running")]
        public void SaveWritesCuaIniAndRestartsTheService(string status)
        {
            WriteCuaIni("20MB");
            RegisterService("GaldelioUpdateAgent", status);
            string service = Path.Combine(Windows, "Services", "GaldelioUpdateAgent");
            // Backdating the service file lets the last assertion tell that the status was written
            // again, even when the service ends running as it began.
            File.SetLastWriteTimeUtc(service, new DateTime(2000, 1, 1));
            using (Window window = new Window())
            {
                Modify(window);
                // Answering Yes to the single restart question makes Save go on to restart the
                // service.
                Assert.Equal("配置文件已经变更，是否重启服务？ 注意", Assert.Single(Window.Answer(DialogResult.Yes, window.Get<Button>("save_button").PerformClick)));
            }
            string saved = File.ReadAllText(CuaIni);
            // HighestSpeed and MaxFileSize are written back in the units they were read in.
            // TargetServer keeps only the first server as host:port, losing its scheme and the
            // second entry.
            Assert.Contains("HighestSpeed=204800\r\n", saved);
            Assert.Contains("MaxFileSize=20MB\r\n", saved);
            Assert.Contains("TargetServer=updates.example.org:8443\r\n", saved);
            using (Window window = new Window())
            {
                AssertLoaded(window, "20");
            }
            // Start on a running service throws, so a running one was stopped and started again.
            Assert.Equal("Running", ServiceStatus("GaldelioUpdateAgent"));
            Assert.True(File.GetLastWriteTimeUtc(service).Year > 2000);
        }

        [Fact]
        public void SaveWritesTheChangedProxySettings()
        {
            WriteCuaIni("20MB");
            using (Window window = new Window())
            {
                // The radio group unchecks HTTP when the user picks SOCKS5.
                window.Get<RadioButton>("proxy_type_http").Checked = false;
                // Answering No to the restart question still saves the file, which the reload
                // below checks.
                window.Get<RadioButton>("proxy_type_socks5").Checked = true;
                window.Get<TextBox>("proxy_addr_text").Text = "proxy2.example.org";
                window.Get<TextBox>("proxy_port_text").Text = "8080";
                window.Get<TextBox>("proxy_username_text").Text = "用户";
                window.Get<TextBox>("proxy_password_text").Text = "密码pw";
                Assert.Single(Window.Answer(DialogResult.No, window.Get<Button>("save_button").PerformClick));
            }
            string saved = File.ReadAllText(CuaIni);
            Assert.Contains("ProxyEnable=yes\r\n", saved);
            Assert.Contains("ProxyType=socks5\r\n", saved);
            // The password is stored in some form other than its plain text, yet the reloaded
            // window shows it unchanged.
            Assert.DoesNotContain("密码pw", saved);
            using (Window window = new Window())
            {
                Assert.True(window.Get<RadioButton>("proxy_type_socks5").Checked);
                Assert.Equal("proxy2.example.org", window.Text("proxy_addr_text"));
                Assert.Equal("8080", window.Text("proxy_port_text"));
                Assert.Equal("用户", window.Text("proxy_username_text"));
                Assert.Equal("密码pw", window.Text("proxy_password_text"));
            }
        }

        /// <summary>
        /// Each row breaks one field: an empty port, an address with an underscore, a port one
        /// above 65535, a missing folder, a log size above 100, a speed with a leading zero, a
        /// proxy address with a slash and a proxy port above 65535.
        /// </summary>
        [Theory]
        [InlineData("cua_port", "", "*GALDELIO 更新客户端端口错误，端口范围 0-65535。")]
        [InlineData("cus_address", "updates_example", "*GALDELIO 更新服务器地址错误。")]
        [InlineData("server_port", "65536", "*GALDELIO 更新服务器端口错误，端口范围 0-65535。")]
        [InlineData("log_path", "/no/such/folder", "*日志保存路径不存在。")]
        [InlineData("log_size", "101", "*日志文件大小不正确，可选范围 1-100。")]
        [InlineData("speed_limit", "0100", "*限速应为整数值。")]
        [InlineData("proxy_addr_text", "proxy/example", "*代理服务器地址错误。")]
        [InlineData("proxy_port_text", "70000", "*代理服务器端口错误，端口范围 0-65535。")]
        public void SaveShowsEachCheckAndWritesNothing(string control, string value, string message)
        {
            WriteCuaIni("20MB");
            byte[] before = File.ReadAllBytes(CuaIni);
            using (Window window = new Window())
            {
                Modify(window);
                window.Get<TextBox>(control).Text = value;
                // Save asks nothing when a check fails, and the error label shows the message for
                // the broken field.
                Assert.Empty(Window.Answer(DialogResult.Yes, window.Get<Button>("save_button").PerformClick));
                Assert.Equal(message, window.Text("error_label"));
            }
            // Comparing bytes rather than keys catches any rewrite of the file, even one that
            // keeps the same values.
            Assert.Equal(before, File.ReadAllBytes(CuaIni));
        }

        /// <summary>
        /// Without a cua.ini the defaults load and the window counts as changed, so closing asks
        /// whether to save. Answering No closes and disposes the form and writes no file.
        /// </summary>
        [Fact]
        public void WithoutCuaIniTheDefaultsLoadAndClosingAsksToSave()
        {
            using (Window window = new Window())
            {
                Assert.Equal("8088", window.Text("cua_port"));
                Assert.Equal("uc.vendor.example", window.Text("cus_address"));
                Assert.Equal("80", window.Text("server_port"));
                Assert.Equal("HTTPS", window.Text("protocol_list"));
                Assert.Equal("50", window.Text("log_size"));
                Assert.Equal("配置文件已经变更，是否保存？ 注意", Assert.Single(Window.Answer(DialogResult.No, window.Get<Button>("close_btn").PerformClick)));
                Assert.True(window.Form.IsDisposed);
            }
            Assert.False(File.Exists(CuaIni));
        }

        [Fact]
        public void SpeedSwitchShowsItsStateAndPanel()
        {
            using (Window window = new Window())
            {
                // Without a cua.ini the switch starts off. Each click flips its label between 关
                // and 开 and shows or hides the speed panel with it.
                Assert.Equal("关", window.Text("toggle_switch_label"));
                window.Raise("toggle_switch_btn", "OnClick", EventArgs.Empty);
                Assert.Equal("开", window.Text("toggle_switch_label"));
                Assert.True(window.Get<Panel>("speed_setting_panel").Visible);
                window.Raise("toggle_switch_btn", "OnClick", EventArgs.Empty);
                Assert.Equal("关", window.Text("toggle_switch_label"));
                Assert.False(window.Get<Panel>("speed_setting_panel").Visible);
            }
        }

        [Fact]
        public void PressOnTheTitleBarRaisesNoError()
        {
            using (Window window = new Window())
            {
                // The test passes if the left-button press raises no exception; nothing else is
                // checked.
                window.Raise("title_bar", "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            }
        }
    }
}
