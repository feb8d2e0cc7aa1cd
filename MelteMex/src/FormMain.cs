/*
 * Edits the INI configuration of a Windows service named by ApplicationName, watches that service,
 * and can launch an OS upgrade tool, all from one borderless WinForms window. FormMain_Load queues
 * two thread-pool loops that share the MonitorRunning flag. One polls the service controller and
 * paints the status bar. The other connects to a named pipe and shows each received line as
 * download progress. Both loops update controls only through Invoke. Settings flow from
 * %windir%\INF\cua.ini through the kernel32 profile API into the controls; any edit sets
 * configuration_modified, and Save validates the fields, writes them back and can restart the
 * service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MelteMex
{
    /// <summary>
    /// Holds state shared by the UI thread and both worker loops: MonitorRunning, cua_pipe and the
    /// controls they update through Invoke.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// CUA进程名称
        /// </summary>
        public static string ApplicationName = "GaldelioUpdateAgent";
        /// <summary>
        /// Red background shown on the close button while the pointer is over it;
        /// close_btn_MouseLeave puts back white.
        /// </summary>
        public readonly Color Close_Button_Color = Color.FromArgb(255, 196, 43, 28);
        /// <summary>
        /// Opaque teal with the same RGB as the foreground that InitializeComponent gives
        /// title_label.
        /// </summary>
        public readonly Color Title_Color = Color.FromArgb(255, 28, 107, 110);
        /// <summary>
        /// CUA \ CUT 窗体尺寸
        /// </summary>
        public static System.Drawing.Size kLabelSize = new System.Drawing.Size(139, 20);
        /// <summary>
        /// Width-by-height pixel pair kept as a shared static; the Small variant below is 30 pixels
        /// narrower at the same height.
        /// </summary>
        public static System.Drawing.Size kTextBoxSize = new System.Drawing.Size(160, 30);
        public static System.Drawing.Size kTextBoxSizeSmall = new System.Drawing.Size(130, 30);

        /// <summary>
        /// Width in pixels kept as a shared static next to the size constants above.
        /// </summary>
        public static int kPanelWidth = 768;

        /// <summary>
        /// CUA \ CUBI 窗体风格
        /// </summary>
        public static System.Drawing.Font kLabelFont = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        /// <summary>
        /// Same face and character set as kLabelFont, two points smaller.
        /// </summary>
        public static System.Drawing.Font kTextboxFont = new System.Drawing.Font("思源黑体 CN", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));

        /// <summary>
        /// CUBI RadioButton 风格
        /// </summary>
        public static System.Drawing.Size kRadioButtonSize = new System.Drawing.Size(17, 17);

        /// <summary>
        /// CUBI 按钮风格
        /// </summary>
        public static System.Drawing.Size kButtonSizeBig = new Size(127, 40);
        /// <summary>
        /// Largest of the shared fonts at 16 points, paired with kButtonSizeBig.
        /// </summary>
        public static System.Drawing.Font kButtonTextFont = new System.Drawing.Font("思源黑体 CN", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));

        /// <summary>
        /// CUBI HyperLink 风格
        /// </summary>
        public static System.Drawing.Font kHyperLinkFont = new System.Drawing.Font("思源黑体 CN", 12F, FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));

        #region 超时配置

        /// <summary>
        /// Shared timeout in milliseconds. CheckServiceStatus queries the service once every
        /// sleep_time, counting it down in 1000 ms sleeps. RestartService waits at most this long,
        /// in 100 ms steps, for the service to reach Stopped before it throws TimeoutException.
        /// </summary>
        private static int sleep_time = 10000;
        #endregion

        #region NamePipe Thread
        /// <summary>
        /// Every TextChanged or CheckedChanged handler sets this, and so does LoadDefaultSettings.
        /// It is cleared at the end of a file load and after WriteFile succeeds. Save_Click does
        /// nothing while it is false, and SaveAndClose asks about saving only when it is true.
        /// Loading the file fills controls whose handlers set this flag, so the reset at the end of
        /// LoadConfigurationFile(string) is what keeps a fresh load from counting as an edit.
        /// </summary>
        private bool configuration_modified = false;
        /// <summary>
        /// Auto-reset event created unsignalled in the constructor; CheckDownloadStatus signals it
        /// through SetDownloadEvent once its loop has ended.
        /// </summary>
        private AutoResetEvent download_stop;
        /// <summary>
        /// Auto-reset event created unsignalled; CheckServiceStatus signals it through
        /// SetMonitorEvent after its polling loop ends.
        /// </summary>
        private AutoResetEvent monitor_stop;
        /// <summary>
        /// Loop flag read by both worker loops. FormMain_Load sets it true before queuing them, and
        /// StopMonitorThread clears it. It is a plain auto-property, so a loop sees the change only
        /// at its next check: within about a second for the service loop, or after the current pipe
        /// read or connect attempt returns.
        /// </summary>
        public bool MonitorRunning { get; set; }
        /// <summary>
        /// Client end of the named pipe. CreatePipeInstance makes a new one on each connect
        /// attempt, and StopPipe sets it back to null, so IsConnected and SetMessageMode check for
        /// null before using it.
        /// </summary>
        private NamedPipeClientStream cua_pipe;

        #endregion

        #region Windows API
        #region 移动窗体
        /// <summary>
        /// Sending WM_SYSCOMMAND with SC_MOVE + HTCAPTION (0xF012) makes Windows start a drag-move
        /// as if the caption had been grabbed; the form has no border, so title_bar_MouseDown uses
        /// this to let the window be dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Releases the mouse capture the title bar took on MouseDown, so that the system move loop
        /// started by SendMessage receives the mouse input.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// SendMessage is synchronous: it returns only after the window procedure has handled the
        /// message, so the drag-move finishes inside this call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion
        #endregion

        /// <summary>
        /// 记录当前Tab页
        /// </summary>
        enum TabPageEnum
        {
            // 配置
            Configuration = 0,
            // 日志
            Log = 1,
            // 使用说明
            Help = 2,
            // 关于
            About = 3,
        }

        /// <summary>
        /// Proxy protocol chosen by the radio buttons; proxy_type_CheckChanged keeps proxyType in
        /// step, and WriteFile stores it as "socks5" or "http".
        /// </summary>
        enum ProxyType
        {
            HTTP,
            SOCKS5,
        }

        /// <summary>
        /// Severity passed to UpdateCUAStatus: Normal paints the status text green, Warning amber,
        /// and Error red.
        /// </summary>
        enum StatusLevel
        {
            Normal = 0,
            Warning,
            Error,
        }

        /// <summary>
        /// Indexes into protocol_list, which FormMain_Load fills with "HTTP" and then "HTTPS"; the
        /// items must keep that order for these two values to select the right entry.
        /// </summary>
        private static readonly int HTTPS = 1;
        private static readonly int HTTP = 0;
        /// <summary>
        /// Result of the last validation in Save_Click. SaveAndClose reads it right after calling
        /// Save_Click to decide whether the window may close.
        /// </summary>
        private bool isValid;
        /// <summary>
        /// Starts as HTTP to match the default written when the http radio button is the checked
        /// one.
        /// </summary>
        private ProxyType proxyType = ProxyType.HTTP;
        /// <summary>
        /// True means the download speed limit is off. toggle_switch_btn_Click inverts this flag,
        /// so the load methods first set it to the opposite of the state they want and then call
        /// the handler. For example, SpeedLimitation=yes sets true, and the click flips it to
        /// false, which turns the limit on.
        /// </summary>
        private bool isSwitchOff = true;
        /// <summary>
        /// Set by isFeatureUpdateAvailable to "UpdateId:RevisionNumber" of the newest usable
        /// Install entry, and passed to the upgrade tool as its second argument.
        /// </summary>
        private string availableFeatureUpdate_ = string.Empty;
        /// <summary>
        /// Full path under %windir%\SoftwareDistribution\Download of the ISO named by the chosen
        /// cache entry's Url, built from the file-name part of that Url.
        /// </summary>
        private string featureUpdateIso_ = string.Empty;

        #region INI读写
        /// <summary>
        /// 写INI
        /// </summary>
        /// <param name="section">段</param>
        /// <param name="key">键</param>
        /// <param name="val">值</param>
        /// <param name="file">文件名</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 读INI
        /// </summary>
        /// <param name="Section">段</param>
        /// <param name="Key">键</param>
        /// <param name="retVal">返回值</param>
        /// <param name="size">返回值长度</param>
        /// <param name="filePath">文件名</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern uint GetPrivateProfileString(
            string section,
            string key,
            string def,
            byte[] retVal,
            int size,
            string filePath);
        #endregion

        /// <summary>
        /// 加密密码
        /// </summary>
        /// <param name="pswd"></param>
        /// <returns></returns>
        private string EncryptPassword(string pswd)
        {
            // Each UTF-8 byte of the password is XORed with the UTF-8 bytes of ApplicationName,
            // and the key repeats through j. With a 19-byte key, password byte 19 is XORed with
            // key[0] again. An empty password gives an empty Base64 string.
            byte[] encrypted = Encoding.UTF8.GetBytes(pswd);
            byte[] key = Encoding.UTF8.GetBytes(ApplicationName);
            byte[] output = new byte[encrypted.Length];
            int j = 0;
            for (int i=0; i<encrypted.Length; i++)
            {
                byte data = encrypted[i];
                j %= key.Length;
                byte k = key[j++];
                output[i] = (byte)(data ^ k);
            }

            // Base64 turns the XORed bytes, which may include zero or non-printing values, into
            // text that can be stored as an INI value.
            return Convert.ToBase64String(output);
        }
        /// <summary>
        /// 读取密码
        /// </summary>
        /// <returns></returns>
        private string DecryptPassword(string bs64)
        {
            // Reverses EncryptPassword: XOR with the same repeating key restores each byte because
            // (b ^ k) ^ k == b. An empty INI value decodes to zero bytes and returns "". Text that
            // is not valid Base64 makes Convert.FromBase64String throw FormatException to the
            // caller.
            byte[] decoded = Convert.FromBase64String(bs64);
            byte[] key = Encoding.UTF8.GetBytes(ApplicationName);
            byte[] output = new byte[decoded.Length];
            int j = 0;
            for (int i = 0; i < decoded.Length; i++)
            {
                byte data = decoded[i];
                j %= key.Length;
                byte k = key[j++];
                output[i] = (byte)(data ^ k);
            }

            // Decoded as UTF-8 to match the encoding EncryptPassword used on the way in.
            return Encoding.UTF8.GetString(output);
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="str">日志内容</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        static private void Log(string str)
        {
            // Synchronized on a static method takes a lock on the type, so the UI thread and both
            // worker loops append one line at a time. Each call opens the file, appends one line
            // and closes it. The line carries a "yyyy-MM-dd HH:mm:ss: " prefix with zero-padded
            // fields.
            DateTime current = System.DateTime.Now;
            string line = String.Format("{0}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}: ",
          current.Year, current.Month, current.Day,
          current.Hour, current.Minute, current.Second) + str;
            // The file name carries the same date as the line prefix but without separators, so a
            // new log file starts each calendar day; append mode creates the file when it is
            // missing.
            StreamWriter sw =  new StreamWriter(Environment.GetEnvironmentVariable("tmp") + "\\CUAConfig_" 
                + String.Format("{0}{1:d2}{2:d2}", current.Year, current.Month, current.Day) + ".log", true);
            sw.WriteLine(line);
            sw.Close();
        }

        /// <summary>
        /// 检查数据合法性
        /// </summary>
        /// <returns></returns>
        private bool ValidateData()
        {
            // Clears any earlier message first. Checks run in on-screen order and stop at the
            // first failure, which sets error_label and focuses the bad field, so only one error
            // shows at a time.
            error_label.Text = "";
            // 端口
            string port = cua_port.Text;
            // 更新服务器地址
            string addr = cus_address.Text;

            // The client port is not trimmed, so a leading or trailing space fails the anchored
            // pattern.
            if (!MatchPort(port))
            {
                error_label.Text = "*GALDELIO 更新客户端端口错误，端口范围 0-65535。";
                cua_port.Focus();
                return false;
            }
            // The server address must be a bare domain or a dotted IPv4 address; a scheme prefix
            // or a ":port" suffix fails both patterns, since the port has its own field.
            bool isMatch = MatchDomainName(addr) || MatchIP(addr);
            if (!isMatch)
            {
                error_label.Text = "*GALDELIO 更新服务器地址错误。";
                cus_address.Focus();
                return false;
            }
            // CMIT更新服务器端口
            string serverPort = server_port.Text.Trim();
            if (!MatchPort(serverPort))
            {
                error_label.Text = "*GALDELIO 更新服务器端口错误，端口范围 0-65535。";
                server_port.Focus();
                return false;
            }
            // 日志路径
            if (!Directory.Exists(log_path.Text))
            {
                error_label.Text = "*日志保存路径不存在。";
                log_path.Focus();
                return false;
            }
            // 日志文件大小
            string logSize = log_size.Text;
            // The || operators short-circuit, so MatchNumber runs first and Convert.ToInt32 only
            // sees 1 to 9 digits, which always fit an int. "0" and "150" pass the regex but fail
            // the 1–100 range.
            if (!MatchNumber(logSize) || Convert.ToInt32(logSize) < 1 || Convert.ToInt32(logSize) > 100)
            {
                error_label.Text = "*日志文件大小不正确，可选范围 1-100。";
                log_size.Focus();
                return false;
            }
            // 网络限速
            if (!isSwitchOff)
            {
                string speed = speed_limit.Text;
                // Checked only while the limit is on. A leading zero is refused, which also
                // refuses "0" itself, so the value is a positive integer of at most 9 digits.
                if (!MatchNumber(speed) || speed.StartsWith("0"))
                {
                    error_label.Text = "*限速应为整数值。";
                    speed_limit.Focus();
                    return false;
                }
            }
            // 代理
            if (enable_proxy.Checked)
            {
                // 地址
                string addr_proxy = proxy_addr_text.Text.Trim();
                isMatch = false;
                Match match = MatchServerAddress(addr_proxy);
                if (match.Success)
                {
                    // Result("${port}") expands the named group and gives an empty string when
                    // that group took no part in the match.
                    if (!String.IsNullOrEmpty(match.Result("${port}")))
                    {
                        error_label.Text = "*代理服务器地址中的端口号应输入在端口输入框内。";
                        proxy_addr_text.Focus();
                        return false;
                    }
                    isMatch = true;
                }
                if (!isMatch)
                {
                    error_label.Text = "*代理服务器地址错误。";
                    proxy_addr_text.Focus();
                    return false;
                }
                // 端口
                port = proxy_port_text.Text.Trim();
                // Same 0–65535 rule as the other ports, applied after trimming spaces.
                if (!MatchPort(port))
                {
                    error_label.Text = "*代理服务器端口错误，端口范围 0-65535。";
                    proxy_port_text.Focus();
                    return false;
                }
                // 用户名和密码可以为空
            }

            // Username and password are not checked; empty values are later written as empty keys.
            return true;
        }

        /// <summary>
        /// 匹配端口号 0 - 65535
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool MatchPort(string port)
        {
            // The alternatives cover each length band with no leading zero: 0–9, 10–99, 100–999,
            // 1000–9999, 10000–59999, 60000–64999, 65000–65499, 65500–65529 and 65530–65535. So
            // "8088" passes while "08088" and "65536" fail.
            Regex regex = new Regex("^([0-9]|[1-9]\\d|[1-9]\\d{2}|[1-9]\\d{3}|[1-5]\\d{4}|6[0-4]\\d{3}|65[0-4]\\d{2}|655[0-2]\\d|6553[0-5])$");
            return regex.IsMatch(port);
        }
        /// <summary>
        /// 匹配IP地址
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        private bool MatchIP(string ip)
        {
            Regex regex = new Regex("^(25[0-5]|2[0-4]\\d|((1\\d{2})|([1-9]?\\d)))\\.(25[0-5]|2[0-4]\\d|((1\\d{2})|([1-9]?\\d)))\\.(25[0-5]|2[0-4]\\d|((1\\d{2})|([1-9]?\\d)))\\.(25[0-5]|2[0-4]\\d|((1\\d{2})|([1-9]?\\d)))$");
            return regex.IsMatch(ip);
        }
        /// <summary>
        /// 匹配服务器URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private Match MatchURL(string url)
        {
            Regex regex = new Regex("^(?<proto>\\w+):\\/\\/(?<domain>[^\\/:]+?):(?<port>\\d+)?$");
            return regex.Match(url);
        }
        /// <summary>
        /// 匹配域名
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private bool MatchDomainName(string url)
        {
            // Needs one or more labels of 1–63 letters, digits or hyphens, none starting or ending
            // with a hyphen, each followed by a dot, and then a final alphabetic label of 2–6
            // letters. "uc.example" passes; a single label such as "localhost", or a trailing dot,
            // fails.
            Regex regex = new Regex("^((?!-)[A-Za-z0-9-]{1,63}(?<!-)\\.)+[A-Za-z]{2,6}$");
            return regex.IsMatch(url);
        }
        /// <summary>
        /// 匹配更新服务器地址
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        private Match MatchServerAddress(string addr)
        {
            Regex regex = new Regex("^((?<proto>\\w+):\\/\\/)?(?<domain>[^\\/:]+?)(:(?<port>\\d+)?)?$");
            return regex.Match(addr);
        }

        /// <summary>
        /// 匹配正整数
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private bool MatchNumber(string num)
        {
            // One to nine ASCII digits, so the value always fits an Int32 (at most 999,999,999);
            // leading zeros and "0" are allowed here and ruled out by the callers where needed.
            Regex regex = new Regex("^[0-9]{1,9}$");
            return regex.IsMatch(num);
        }

        /// <summary>
        /// add delegate in thread so that it can update form elements
        /// </summary>
        /// <param name="state"></param>
        private void CheckDownloadStatus(object state)
        {
            // Runs on a thread-pool thread for the life of the form. The outer loop creates a new
            // pipe client and waits up to 1000 ms for the server; a timeout simply retries, which
            // also paces the polling while no server exists. Once connected, the inner loop reads
            // UTF-8 lines and forwards each one to the status bar until MonitorRunning clears or
            // the connection drops.
            FormMain winform = state as FormMain;
            while (winform.MonitorRunning)
            {
                try
                {
                    Log("初始化管道");
                    winform.CreatePipeInstance();
                    Log("等待管道连接....");
                    // NamedPipeClientStream.Connect(int) throws TimeoutException when no server
                    // accepts within that many milliseconds; the first catch below handles that
                    // case.
                    winform.Connect(1000);
                }
                catch (System.TimeoutException)
                {
                    // 1000ms超时也不能建立连接
                    // 再次轮询
                    continue;

                } catch (Exception e)
                {
                    // 管道客户端发生异常，重新建立连接
                    Log("Error: 连接管道错误！ " + e.Message);
                    // Any other failure closes a connected pipe before the next attempt; the next
                    // pass then creates a fresh client anyway.
                    winform.StopPipe();
                    continue;
                }
                
                Log("管道连接建立");
                // Switched to message read mode only after Connect has succeeded.
                winform.SetMessageMode();
                while (winform.MonitorRunning && winform.IsConnected())
                {
                    try
                    {
                        // The final true (leaveOpen) keeps the pipe open when the reader is
                        // disposed, so each pass can build a new reader on the same connection.
                        using (StreamReader reader = new StreamReader(cua_pipe, Encoding.UTF8, true, 1024, true))
                        {
                            // ReadLine blocks until a full line arrives; null means end of stream
                            // and is skipped.
                            string line = reader.ReadLine();
                            if (line != null)
                            {
                                Log(line);
                                winform.UpdateDownloadStatus(line);
                            }

                        }
                    } catch (Exception e) { 
                        Log("Error: 读取管道错误! " + e.Message);
                        // 管道客户端发生异常，关闭连接
                        winform.StopPipe();
                        // A read error closes the pipe; IsConnected then reports false, the inner
                        // loop ends, and the outer loop opens a new client.
                        continue;
                    }
                }
                
            }
            // After MonitorRunning clears, the pipe is closed and download_stop is signalled so
            // that anything waiting learns this loop has ended.
            winform.StopPipe();
            winform.SetDownloadEvent();
        }

        /// <summary>
        /// A null pipe counts as not connected, so callers need no null check of their own.
        /// </summary>
        private bool IsConnected()
        {
            if (cua_pipe == null)
            {
                return false;
            }
            return cua_pipe.IsConnected;
        }

        private void SetMessageMode()
        {
            if (cua_pipe != null)
            {
                cua_pipe.ReadMode = PipeTransmissionMode.Message;
            }
        }

        /// <summary>
        /// Closes, disposes and clears cua_pipe only when it is connected; when it is null or
        /// unconnected the call returns without changing anything.
        /// </summary>
        private void StopPipe()
        {
            if (cua_pipe == null || !cua_pipe.IsConnected)
            {
                return;
            }

            cua_pipe.Close();
            cua_pipe.Dispose();
            cua_pipe = null;
        }

        private void Connect(int time)
        {
            cua_pipe.Connect(time);
        }

        /// <summary>
        /// Client for the pipe on the local machine (".") with the same name as ApplicationName,
        /// opened for reading and writing; each call replaces the previous cua_pipe reference.
        /// </summary>
        private void CreatePipeInstance()
        {
            cua_pipe = new NamedPipeClientStream(".", "GaldelioUpdateAgent", PipeDirection.InOut);
        }

        /// <summary>
        /// Only clears the shared flag. Each loop finishes its current step, then exits and signals
        /// its stop event.
        /// </summary>
        public void StopMonitorThread()
        {
            MonitorRunning = false;
        }

        /// <summary>
        /// Called from the pipe thread. Invoke runs the delegate on the UI thread and blocks until
        /// it returns, because WinForms controls may only be changed on the thread that created
        /// them. Before the window handle exists the call does nothing, so lines received that
        /// early never reach the status bar.
        /// </summary>
        private void UpdateDownloadStatus(string txt)
        {
            if (this.IsHandleCreated)
            {
                Action action = delegate
                {
                    // A blank line leaves the previous status in place; otherwise the text is
                    // shown in the same green that UpdateCUAStatus uses for Normal.
                    txt = txt.Trim();
                    if (String.IsNullOrEmpty(txt))
                    {
                        return;
                    }
                    this.service_status.ForeColor = Color.FromArgb(255, 91, 206, 165);
                    this.service_status.Text = "更新文件下载进行中 " + txt;
                };
                this.Invoke(action);
            }
        }

        /// <summary>
        /// init
        /// </summary>
        public FormMain()
        {
            // Log runs before the controls exist. InitializeComponent must come before any control
            // field is touched, including log_verbose below.
            Log("初始化界面");
            InitializeComponent();
            // 下载线程退出事件
            download_stop = new AutoResetEvent(false);
            monitor_stop = new AutoResetEvent(false);
            // Hidden from the user, but LoadConfigurationFile still sets its Checked state and
            // WriteFile still stores it as the Verbose key.
            log_verbose.Visible = false;
        }

        /// <summary>
        /// run when form is ready
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // Must be true before the loops are queued; otherwise each would exit at once and
            // signal its stop event.
            MonitorRunning = true;
            speed_hint_label.Visible = false;
            kb_label.Visible = false;

            // Passes the form as the state object; the static CheckServiceStatus reaches the
            // instance only through it.
            if (ThreadPool.QueueUserWorkItem(new WaitCallback(CheckServiceStatus), this))
            {
                Log("启动服务检查线程");
            }
            else
            {
                Log("Error: 启动服务检查线程失败");
            }

            if (ThreadPool.QueueUserWorkItem(new WaitCallback(CheckDownloadStatus), this))
            {
                Log("启动下载检查线程");
            }
            else
            {
                Log("Error: 启动下载检查线程失败");
            }

            // 支持的请求协议
            protocol_list.Items.AddRange(new object[] {
            "HTTP",
            "HTTPS"});
            // Both the upgrade button and its hint are shown only when the update cache names a
            // downloaded ISO; the same check also fills featureUpdateIso_ and
            // availableFeatureUpdate_.
            fu_button.Visible = fu_hint_label.Visible = isFeatureUpdateAvailable();
            ShowVersion();
            // Runs after protocol_list has been filled, so the HTTP and HTTPS indexes the load
            // methods assign are valid.
            LoadConfigurationFile();
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            SaveAndClose();
        }

        /// <summary>
        /// Returns true when the window may close: nothing changed, the user chose not to save, or
        /// Save_Click's validation passed. In each of those cases cua_tray is disposed first, which
        /// removes the tray icon. It returns false when validation fails, so the window stays open
        /// with its error message showing.
        /// </summary>
        private bool SaveAndClose()
        {
            Log("Close clicked");
            if (configuration_modified == false)
            {
                Log("No modified.");
                cua_tray.Dispose();
                return true;
            }

            Log("Cfg modified.");
            DialogResult dres = MessageBox.Show("配置文件已经变更，是否保存？", "注意", MessageBoxButtons.YesNo);
            if (dres == DialogResult.No)
            {
                cua_tray.Dispose();
                return true;
            }

            // Reuses the Save button path with null EventArgs; since an event handler returns
            // nothing, its result comes back through isValid.
            Save_Click(this, null);

            if (isValid)
            {
                cua_tray.Dispose();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取CUA 版本说明
        /// </summary>
        /// <returns></returns>
        private string GetProductVersion()
        {
            try
            {
                // Reads ProductVersion from the installed agent executable under
                // %systemdrive%\Program Files. A missing file makes GetVersionInfo throw
                // FileNotFoundException, which is caught here and shown as an unknown version.
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(Environment.GetEnvironmentVariable("systemdrive") + "\\Program Files\\GaldelioUpdateAgent\\GaldelioUpdateAgent.exe");
                return "版本号：" + fileVersion.ProductVersion;
            }
            catch (Exception e)
            {
                Log(e.Message);
                return "版本号：未知";
            }
        }

        /// <summary>
        /// 在关于页面展示版本说明
        /// </summary>
        private void ShowVersion()
        {
            label_about_version.Text = GetProductVersion();
            label_copyright.Text = "Copyright © 2019 – 2024 示例软件公司 版权所有";
        }

        private string GetDefaultConfig()
        {
            // The same path is both the file read at load time and the file Save_Click writes.
            return Environment.GetEnvironmentVariable("windir") + "\\INF\\cua.ini";
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        private void LoadConfigurationFile()
        {
            // config file
            string file = GetDefaultConfig();
            // A missing file is the only case that switches to built-in defaults; a file that
            // exists but is empty goes through the per-key fallbacks in the overload instead.
            if (File.Exists(file))
            {
                LoadConfigurationFile(file);
                return;
            }

            // Unlike a file load, this leaves configuration_modified true.
            LoadDefaultSettings();
        }

        /// <summary>
        /// 从配置文件中读取配置项
        /// </summary>
        /// <param name="file">配置文件路径</param>
        private void LoadConfigurationFile(string file)
        {
            // IniReadValue returns "" for any missing key, so each field below has its own
            // fallback. Setting the controls fires their change handlers; configuration_modified
            // is therefore cleared at the very end so that a fresh load does not count as an edit.
            Log("加载配置文件");

            // 端口
            string val = IniReadValue("Service", "ListenPort", file);
            // Missing ListenPort falls back to 8088, the same value LoadDefaultSettings uses.
            if (String.IsNullOrEmpty(val))
            {
                val = "8088";
            }
            cua_port.Text = val;

            // 更新地址
            string[] vals = IniReadValue("Service", "TargetServer", file).Split(',');
            if (vals.Length != 0)
            {
                string addr;
                string port;
                GetDomainName(vals[0], out addr, out port);
                cus_address.Text = addr;
                server_port.Text = port;
            }

            // 请求协议
            string protocol = IniReadValue("Service", "Protocol", file);
            // Case-insensitive match. Any other value leaves protocol_list as it was, and
            // WriteFile stores every index other than HTTPS as "http".
            if (String.Compare(protocol.ToLower(), "http") == 0)
            {
                protocol_list.SelectedIndex = HTTP;
            }else if (String.Compare(protocol.ToLower(), "https") == 0)
            {
                protocol_list.SelectedIndex = HTTPS;
            }

            // 限速开启
            if (String.Compare(IniReadValue("Service", "SpeedLimitation", file).ToLower(), "yes") == 0)
            {
                // Set to the opposite of the wanted state because the toggle call below flips it;
                // "yes" ends with the limit on. The toggle also marks the configuration modified,
                // which the final reset undoes.
                isSwitchOff = true;
            }else 
            {
                isSwitchOff = false;
            }
            //限速开关
            toggle_switch_btn_Click(toggle_switch_btn, null);

            // 最大速度
            string speed = IniReadValue("Service", "HighestSpeed", file);
            // HighestSpeed is stored as 1024 times the KB/s figure and shown with integer
            // division, so 102400 shows as 100 and 1500 shows as 1. A missing or non-numeric value
            // shows as 0.
            if (String.IsNullOrEmpty(speed))
            {
                speed = "0";
            }
            else
            {
                int n;
                if (Int32.TryParse(speed, out n))
                {
                    speed = String.Format("{0}", n / 1024);
                }
                else
                {
                    speed = "0";
                }
            }
            speed_limit.Text = speed;
            // 日志路径
            string path = IniReadValue("CuaLog", "LogFileDir", file);
            // Missing LogFileDir falls back to the public users folder; ValidateData later
            // requires whichever path is shown to exist.
            if (String.IsNullOrEmpty(path))
            {
                path = "C:\\Users\\Public\\";
            }
            log_path.Text = path;
            // 日志详情详情
            if (String.Compare(IniReadValue("CuaLog", "Verbose", file).ToLower(), "yes") == 0)
            {
                log_verbose.Checked = true;
            }
            else
            {
                log_verbose.Checked = false;
            }
            // 日志文件最大数
            string logSize = IniReadValue("CuaLog", "MaxFileSize", file);
            // Three stored forms all become whole megabytes. "NNNKB" is divided by 1024, so
            // "51200KB" gives 50. "NNMB" keeps the digits before the suffix. A bare number counts
            // as bytes and is divided by 1024 twice, so "52428800" gives 50. A missing or
            // unparsable number falls back to 50. The suffix tests are case-sensitive, and the MB
            // branch does not parse what remains, so ValidateData checks it when saving.
            if (String.IsNullOrEmpty(logSize))
            {
                logSize = "50";
            }
            else if (logSize.EndsWith("KB"))
            {
                logSize = logSize.Substring(0, logSize.Length - 2);
                int n;
                if (Int32.TryParse(logSize, out n))
                {
                    logSize = String.Format("{0}", n / 1024);
                }
                else
                {
                    logSize = "50";
                }
            }
            else if (logSize.EndsWith("MB"))
            {
                logSize = logSize.Substring(0, logSize.Length - 2);
            }
            else
            {
                int n;
                if (Int32.TryParse(logSize, out n))
                {
                    logSize = String.Format("{0}", n / 1024 / 1024);
                }
                else
                {
                    logSize = "50";
                }
            }
            // WriteFile appends "MB" when saving, so a value read through any branch is written
            // back in the MB form.
            log_size.Text = logSize;

            // 代理服务器启用
            if (String.Compare(IniReadValue("Service", "ProxyEnable", file).ToLower(), "yes") == 0)
            {
                // Checking enable_proxy runs enable_proxy_CheckChanged, which shows the address,
                // port, type and guide controls.
                enable_proxy.Checked = true;
            }
            else
            {
                disable_proxy.Checked = true;
            }
            // 代理服务器类型
            if (String.Compare(IniReadValue("Service", "ProxyType", file).ToLower(), "socks5") == 0)
            {
                // Checking one type radio button runs proxy_type_CheckChanged, which updates
                // proxyType to match.
                proxy_type_socks5.Checked = true;
            }
            else
            {
                proxy_type_http.Checked = true;
            }
            // 代理服务器地址
            string[] arr = IniReadValue("Service", "ProxyServer", file).Split(new char[] { ':' });
            // Only an exact "host:port" pair fills the two boxes; no colon, or more than one,
            // clears both.
            if (arr.Length != 2)
            {
                proxy_addr_text.Text = "";
                proxy_port_text.Text = "";
            }
            else
            {
                proxy_addr_text.Text = arr[0];
                proxy_port_text.Text = arr[1];
            }
            // 代理服务器认证用户名
            proxy_username_text.Text = IniReadValue("Service", "ProxyAccount", file);
            // 代理服务器认证密码
            proxy_password_text.Text = DecryptPassword(IniReadValue("Service", "ProxyPasswd", file));
            // The credential fields are shown when either value is non-empty; otherwise only the
            // "more options" link is shown, and clicking it reveals them.
            if (String.IsNullOrEmpty(proxy_username_text.Text) && String.IsNullOrEmpty(proxy_password_text.Text))
            {
                showProxyPasswordAndUsername(false);
            }
            else
            {
                showProxyPasswordAndUsername(true);
            }


            // 配置文件被修改 
            configuration_modified = false;
        }

        /// <summary>
        /// The link and the credential controls are always shown in opposite states.
        /// </summary>
        private void showProxyPasswordAndUsername(bool show)
        {
            more_options_label.Visible = !show;
            proxy_username_label.Visible = show;
            proxy_username_text.Visible = show;
            proxy_password_label.Visible = show;
            proxy_password_text.Visible = show;
        }

        /// <summary>
        /// 加载默认配置
        /// </summary>
        private void LoadDefaultSettings()
        {
            // configuration_modified stays true afterwards, so closing without saving asks whether
            // to save these defaults, and Save_Click will create the file.
            Log("不存在配置文件");
            configuration_modified = true;
            cua_port.Text = "8088";
            cus_address.Text = "uc.vendor.example";
            // false followed by the toggle leaves the limit off and the speed panel hidden.
            isSwitchOff = false;
            toggle_switch_btn_Click(toggle_switch_btn, null);
            speed_limit.Text = "";
            log_path.Text = "C:\\Windows\\Logs";
            log_size.Text = "50";
            log_verbose.Checked = false;

            // Index 1 is "HTTPS" in protocol_list, here paired with server port 80.
            protocol_list.SelectedIndex = HTTPS;
            server_port.Text = "80";
        }

        /// <summary>
        /// Reads into a 500-byte buffer with "" as the default, so a missing key or section gives
        /// an empty string, and the zero-filled tail is trimmed off. The DllImport takes the
        /// default ANSI marshalling, so the bytes are decoded with Encoding.Default to match. The
        /// API truncates values longer than the buffer.
        /// </summary>
        private string IniReadValue(string Section, string Key, string file)
        {
            byte[] temp = new byte[500];
            GetPrivateProfileString(Section, Key, "", temp, temp.Length, file);
            return System.Text.Encoding.Default.GetString(temp).TrimEnd('\0');
        }

        /// <summary>
        /// 分割URL获取域名和端口
        /// </summary>
        /// <param name="input"></param>
        /// <param name="domain"></param>
        /// <param name="port"></param>
        private void GetDomainName(string input, out string domain, out string port)
        {
            string temp = input.Trim().ToLower();
            if (temp.StartsWith("http://"))
            {
                temp = temp.Replace("http://", "");
            }else if (temp.StartsWith("https://"))
            {
                temp = temp.Replace("https://", "");
            }
            int idx = temp.IndexOf(":");
            // 端口可能不存在，默认80
            if (idx == -1)
            {
                port = "80";
                domain = temp;
            }
            else
            {
                port = temp.Substring(idx + 1).Trim();
                domain = temp.Substring(0, idx);
            }
        }
        /// <summary>
        /// 保存配置参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, EventArgs e)
        {
            // Returns at once when nothing changed, leaving isValid as it was. Otherwise the steps
            // run in order: validate, write the file, clear the modified flag, then offer a
            // restart. Declining the restart still leaves the file saved.
            if (configuration_modified == false)
            {
                return;
            }
            Log("验证数据");
            // 合法性验证
            if (!ValidateData())
            {
                Log("验证数据失败");
                // 更新失败
                isValid = false;
                return;
            }

            isValid = true;
            Log("写入配置文件");
            // 写入配置文件
            WriteFile(GetDefaultConfig());
            configuration_modified = false;
            // 重启服务
            DialogResult result = MessageBox.Show("配置文件已经变更，是否重启服务？", "注意",
                MessageBoxButtons.YesNo);
            if (result == DialogResult.No)
            {
                return;
            }
            // Disabled while RestartService blocks the UI thread polling the service;
            // RestartService also disables the whole form.
            save_button.Enabled = false;
            Log("重启服务");
            try
            {
                RestartService("GaldelioUpdateAgent");
            } catch(Exception ex)
            {
                // Re-enables the form because a throw from RestartService skips the re-enable at
                // its own end.
                this.Enabled = true;
                MessageBox.Show("重启服务失败！当前系统正忙，请稍后重试。");
                Log("Error: 重启服务失败！" + ex.Message);
            }
            save_button.Enabled = true;
        }

        /// <summary>
        /// With null section and key, the API copies every section name into the 64 KB buffer, each
        /// ending in a NUL, and returns the count without the final NUL. The loop cuts at each zero
        /// byte, so "A\0B\0\0" with count 4 gives ["A", "B"].
        /// </summary>
        public List<string> readSections(string iniFilename)
        {
            List<string> Result = new List<string>();

            byte[] buffer = new byte[65536];
            uint bufLen = GetPrivateProfileString(null, null, null, buffer, buffer.Length,
                iniFilename);
            int j = 0;
            for (int i = 0; i < bufLen; i++)
                if (buffer[i] == 0)
                {
                    Result.Add(Encoding.Default.GetString(buffer, j, i - j));
                    j = i + 1;
                }

            return Result;
        }

        /// <summary>
        /// Scans every section of SyncCache.ini, keeps only entries with Action=Install, and picks
        /// the one with the greatest ModifiedTime. It then requires that entry's ISO file to exist
        /// and its Status to be empty or "Downloaded". featureUpdateIso_ is set before the ISO
        /// checks, and availableFeatureUpdate_ is set only on success.
        /// </summary>
        private bool isFeatureUpdateAvailable()
        {
            string cuaCacheFile = Environment.GetEnvironmentVariable("windir") + "\\SoftwareDistribution\\CUACache\\SyncCache.ini";
            if (!File.Exists(cuaCacheFile))
            {
                Log("cua cache is not existed.");
                return false;
            }

            string latestModifiedTime = string.Empty;
            string latestKey = string.Empty;
            foreach (string str in readSections(cuaCacheFile))
            {
                if (!string.Equals(IniReadValue(str, "Action", cuaCacheFile), "Install"))
                {
                    Log(str + " action is not install, ignore.");
                    continue;
                }
                // An entry without ModifiedTime takes its ISO file's last write time instead;
                // getFileModifiedTime formats that as yyyyMMddHHmmss so both sources compare as
                // strings.
                string modifiedTime = IniReadValue(str, "ModifiedTime", cuaCacheFile);
                // 修改时间为空，则为旧版协议，直接使用相应的ISO文件时间戳
                if (string.IsNullOrEmpty(modifiedTime))
                {
                    string url = IniReadValue(str, "Url", cuaCacheFile);
                    string iso_file = Environment.GetEnvironmentVariable("windir") + "\\SoftwareDistribution\\Download\\" + Path.GetFileName(url);
                    modifiedTime = getFileModifiedTime(iso_file);
                    if (string.IsNullOrEmpty(modifiedTime))
                    {
                        Log(str + " can't get modified time, ignore.");
                        continue;
                    }
                }

                if (string.IsNullOrEmpty(latestModifiedTime))
                {
                    latestModifiedTime = modifiedTime;
                    latestKey = str;
                    continue;
                }

                // For digit stamps of equal length, such as getFileModifiedTime produces, string
                // order matches time order: 20230102000000 sorts after 20221231235959. On a tie
                // the section found first is kept.
                if (string.Compare(modifiedTime, latestModifiedTime) > 0)
                {
                    latestModifiedTime = modifiedTime;
                    latestKey = str;
                    continue;
                }
            }

            if (string.IsNullOrEmpty(latestModifiedTime))
            {
                Log("can't find any FU.");
                return false;
            }

            // Rebuilds the ISO path from the winning section's Url, taking only its file-name
            // part.
            string iso = IniReadValue(latestKey, "Url", cuaCacheFile);
            featureUpdateIso_ = Environment.GetEnvironmentVariable("windir") + "\\SoftwareDistribution\\Download\\" + Path.GetFileName(iso);
            // 检查ISO文件是否存在
            if (!File.Exists(featureUpdateIso_))
            {
                Log(latestKey + " ISO file is missing.");
                return false;
            }
            // ISO 文件状态
            string status = IniReadValue(latestKey, "Status", cuaCacheFile);
            // 旧版无状态信息, 则认为ISO文件是可用的，否则检查ISO文件已下载
            if (!string.IsNullOrEmpty(status) && !string.Equals(status, "Downloaded"))
            {
                // An entry with no Status counts as ready; any other status than "Downloaded"
                // blocks the upgrade.
                Log(latestKey + " ISO file isn't ready.");
                return false;
            }

            string updateId = IniReadValue(latestKey, "UpdateId", cuaCacheFile);
            string revisionNumber = IniReadValue(latestKey, "RevisionNumber", cuaCacheFile);
            // Combined as "UpdateId:RevisionNumber"; an empty key leaves just its side of the
            // colon empty.
            availableFeatureUpdate_ = updateId + ":" + revisionNumber;
            Log("AvailableFeatureUpdate: " + availableFeatureUpdate_);
            return true;
        }

        private string getFileModifiedTime(string file)
        {
            if (!File.Exists(file))
            {
                return string.Empty;
            }
            FileInfo fi = new FileInfo(file);
            // Local last-write time, down to the second, in a sortable digit-only format; a
            // missing file gives "" so that the caller can skip the entry.
            return fi.LastWriteTime.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// Runs the cache check again on click, because the ISO or the cache may have changed since
        /// the form loaded; this also refreshes the two fields used in the arguments below.
        /// </summary>
        private void fu_button_Click(object sender, EventArgs e)
        {
            if (!isFeatureUpdateAvailable())
            {
                MessageBox.Show("升级文件错误！请重新下载后再次尝试。", "错误");
                return;
            }

            // GaldelioUpgradeTool
            string upgrade_tool = Environment.GetEnvironmentVariable("PROGRAMFILES") + "\\GaldelioUpdateAgent\\GaldelioUpgradeTool.exe";
            // The tool path is built from %PROGRAMFILES%, whereas GetProductVersion builds its
            // path from %systemdrive%\Program Files.
            if (!File.Exists(upgrade_tool))
            {
                MessageBox.Show("无法找到升级工具！请重新安装更新客户端。", "错误");
                return;
            }

            // Arguments are the quoted ISO path, the "UpdateId:RevisionNumber" pair and a literal
            // "yes"; the call returns once the process has started.
            Process.Start(upgrade_tool, string.Format("\"{0}\" {1} yes", featureUpdateIso_, availableFeatureUpdate_));
        }

        /// <summary>
        /// 重启服务
        /// </summary>
        /// <param name="service_name">服务名称</param>
        private void RestartService(string service_name)
        {
            // Finds the service by exact ServiceName among all installed services. A stopped
            // service is only started. In any other state, Stop is requested unless a stop is
            // already pending, Status is polled every 100 ms until it reads Stopped, and then
            // Start is called. Start is not awaited.
            ServiceController controller = ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == service_name);
            if (controller == null)
            {
                MessageBox.Show("服务没有安装!");
                Log("服务没有安装!");
                return;
            }

            if (controller.Status == ServiceControllerStatus.Stopped)
            {
                // 启动服务
                Log("服务没有运行, 启动服务!");
                this.Enabled = false;
                controller.Start();
            }
            else
            {
                // 重启
                this.Enabled = false;
                Log("服务运行中, 停止服务!");
                // Skips a second Stop request while a stop is already in progress.
                if (controller.Status != ServiceControllerStatus.StopPending)
                {
                    controller.Stop();
                }
                // 阻塞，最多等待 sleep_time 毫秒
                int waited = 0;
                // Throws TimeoutException after sleep_time milliseconds (10 000 ms, so 100 polls).
                // The throw skips Close and the re-enable at the end; Save_Click catches it and
                // re-enables the form.
                while(controller.Status != ServiceControllerStatus.Stopped)
                {
                    if (waited >= sleep_time)
                    {
                        throw new TimeoutException("停止服务超时");
                    }
                    Thread.Sleep(100);
                    waited += 100;
                    // ServiceController caches Status, so Refresh is needed or the loop would keep
                    // seeing the old value.
                    controller.Refresh();
                }

                Log("服务没有运行, 启动服务!");
                controller.Start();

            }
            // Releases the controller's handle and gives the user the form back.
            controller.Close();
            this.Enabled = true;
        }

        /// <summary>
        /// Writes every key on each save, including the proxy fields while the proxy is off. The
        /// target server is written as address:port, the log size with an "MB" suffix that
        /// LoadConfigurationFile reads back, and the password through EncryptPassword.
        /// </summary>
        private void WriteFile(string file)
        {
            WritePrivateProfileString("Service", "ListenPort", cua_port.Text, file);
            string target_server = cus_address.Text + ":" + server_port.Text;
            WritePrivateProfileString("Service", "TargetServer", target_server, file);
            if (protocol_list.SelectedIndex == HTTPS)
            {
                WritePrivateProfileString("Service", "Protocol", "https", file);
            }else
            {
                WritePrivateProfileString("Service", "Protocol", "http", file);
            }
            WritePrivateProfileString("CuaLog", "LogFileDir", log_path.Text, file);
            string verbose = "no";
            if (log_verbose.Checked)
            {
                verbose = "yes";
            }else
            {
                verbose = "no";
            }
            WritePrivateProfileString("CuaLog", "Verbose", verbose, file);
            WritePrivateProfileString("CuaLog", "MaxFileSize", log_size.Text + "MB", file);
            if (!isSwitchOff)
            {
                verbose = "yes";
            }else
            {
                verbose = "no";
            }
            WritePrivateProfileString("Service", "SpeedLimitation",verbose, file);
            if (!isSwitchOff)
            {
                // ValidateData has already limited speed_limit to 1–9 digits, so Parse succeeds,
                // and the long multiplier keeps the product out of int overflow: 100 becomes
                // 102400.
                long num = Int32.Parse(speed_limit.Text) * 1024L;
                String txt = String.Format("{0}", num);
                WritePrivateProfileString("Service", "HighestSpeed", txt, file);
            }else
            {
                WritePrivateProfileString("Service", "HighestSpeed", "0", file);
            }
            WritePrivateProfileString("Service", "ProxyEnable", enable_proxy.Checked ? "yes" : "no", file);
            // proxyType follows the radio buttons through proxy_type_CheckChanged, not the
            // controls themselves.
            WritePrivateProfileString("Service", "ProxyType", proxyType == ProxyType.SOCKS5 ? "socks5" : "http", file);
            WritePrivateProfileString("Service", "ProxyServer", proxy_addr_text.Text.Trim() + ":" + proxy_port_text.Text.Trim(), file);
            WritePrivateProfileString("Service", "ProxyAccount", proxy_username_text.Text, file);
            WritePrivateProfileString("Service", "ProxyPasswd", EncryptPassword(proxy_password_text.Text), file);
        }

        /// <summary>
        /// 检查CUA状态
        /// </summary>
        /// <param name="state"></param>
        private static void CheckServiceStatus(object state)
        {
            // counter starts at sleep_time, so the first check runs at once. After each check it
            // resets to 0 and counts up in 1000 ms sleeps, so the next check comes after about ten
            // seconds. The one-second steps let the loop notice a cleared MonitorRunning quickly.
            FormMain winform = state as FormMain;
            int counter = sleep_time;
            while (winform.MonitorRunning)
            {
                if (counter < sleep_time)
                {
                    Thread.Sleep(1000);
                    counter += 1000;
                    continue;
                }

                counter = 0;
                // Looked up by ApplicationName, the same name the pipe and RestartService use.
                ServiceController controller = ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == ApplicationName);
                if (controller == null)
                {
                    winform.UpdateCUAStatus("GALDELIO 更新客户端服务未安装。", StatusLevel.Error);
                }
                else if (controller.Status != ServiceControllerStatus.Running)
                {
                    winform.UpdateCUAStatus("GALDELIO 更新客户端服务未运行。", StatusLevel.Warning);
                }
                else
                {
                    winform.UpdateCUAStatus("GALDELIO 更新客户端服务运行中。", StatusLevel.Normal);
                }
                // 释放连接 
                if (controller != null)
                {
                    // Closes the controller after each poll, since a new one is fetched on every
                    // pass.
                    controller.Close();
                }
                
            }
            // Signals monitor_stop once the loop has seen MonitorRunning cleared.
            winform.SetMonitorEvent();
        }

        /// <summary>
        /// 在form上更新CUA服务状态
        /// </summary>
        /// <param name="txt"></param>
        private void UpdateCUAStatus(string txt, StatusLevel level)
        {
            // Same marshalling rule as UpdateDownloadStatus: skipped before the window handle
            // exists, otherwise run on the UI thread with Invoke, which blocks the worker until it
            // is done.
            if (this.IsHandleCreated)
            {
                Action action = delegate
                {
                    if (level == StatusLevel.Normal)
                    {
                        this.service_status.ForeColor = Color.FromArgb(255, 91, 206, 165);
                    } else if (level == StatusLevel.Warning)
                    {
                        this.service_status.ForeColor = Color.FromArgb(255, 247, 186, 42);
                    } else if (level == StatusLevel.Error)
                    {
                        this.service_status.ForeColor = Color.FromArgb(255, 232, 98, 83);
                    }
                    this.service_status.Text = txt;
                };
                this.Invoke(action);
            }
        }

        /// <summary>
        /// Wrappers let the static service loop and the pipe loop signal events that the instance
        /// owns.
        /// </summary>
        public void SetMonitorEvent()
        {
            monitor_stop.Set();
        }

        public void SetDownloadEvent()
        {
            download_stop.Set();
        }

        private void cua_port_TextChanged(object sender, EventArgs e)
        {
            // Any edit marks the configuration modified, including text set by the load methods;
            // LoadConfigurationFile(string) clears the flag afterwards.
            configuration_modified = true;
        }

        private void cus_address_TextChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        private void speed_limit_TextChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        private void log_path_TextChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        private void log_size_TextChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        private void Proxy_guide_label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the proxy help page with the shell, which on .NET Framework defaults to the
            // system browser.
            Process.Start("https://support.vendor.example/update-services/CUA-ConfigureProxy");
        }

        /// <summary>
        /// Shows the username and password fields and hides this link; changing them later marks
        /// the configuration modified through proxy_settings_CheckChanged.
        /// </summary>
        private void More_options_label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            showProxyPasswordAndUsername(true);
        }

        /// <summary>
        /// Shows or hides the address, port, type and guide controls together; the credential
        /// fields are controlled separately by showProxyPasswordAndUsername.
        /// </summary>
        private void enable_proxy_CheckChanged(object sender, EventArgs e)
        {
            if (enable_proxy.Checked)
            {
                proxy_addr_label.Visible = true;
                proxy_addr_text.Visible = true;
                proxy_port_label.Visible = true;
                proxy_port_text.Visible = true;
                proxy_type_group.Visible = true;
                proxy_guide_label.Visible = true;

            }
            else
            {
                proxy_addr_label.Visible = false;
                proxy_addr_text.Visible = false;
                proxy_port_label.Visible = false;
                proxy_port_text.Visible = false;
                proxy_type_group.Visible = false;
                proxy_guide_label.Visible = false;

            }
            configuration_modified = true;
        }

        /// <summary>
        /// Both type radio buttons share this handler, so switching fires it twice, once for each
        /// button, and both calls set the same value.
        /// </summary>
        private void proxy_type_CheckChanged(object sender, EventArgs e)
        {
            if (proxy_type_http.Checked)
            {
                proxyType = ProxyType.HTTP;
            }else
            {
                proxyType = ProxyType.SOCKS5;
            }
            configuration_modified = true;
        }

        //窗口移动
        private void title_bar_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing the capture first hands the mouse to the system move loop started by
            // SendMessage.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        private void close_btn_MouseEnter(object sender, EventArgs e)
        {
            close_btn.BackColor = this.Close_Button_Color;
        }

        private void close_btn_MouseLeave(object sender, EventArgs e)
        {
            close_btn.BackColor = Color.White;
        }

        /// <summary>
        /// The window closes only when SaveAndClose allows it; a failed validation keeps it open.
        /// </summary>
        private void close_btn_Click(object sender, EventArgs e)
        {
            if (this.SaveAndClose())
            {
                this.Close();
            }
        }

        //最小化
        private void min_btn_Click(object sender, EventArgs e)
        {
            // The form has no border, so this custom button stands in for the system minimize box.
            this.WindowState = FormWindowState.Minimized;
        }

        //打开使用说明
        private void manual_link_label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a new, non-modal manual window on each click.
            ManualForm manualForm = new ManualForm();
            manualForm.Show();
        }

        /// <summary>
        /// Flips isSwitchOff and shows or hides the speed panel to match. The load methods call
        /// this handler directly to apply a state, and it always marks the configuration modified.
        /// </summary>
        private void toggle_switch_btn_Click(object sender, EventArgs e)
        {
            if (isSwitchOff)
            {
                toggle_switch_btn.Image = Properties.Resources.on;
                toggle_switch_label.Text = "开";
                isSwitchOff = false;
                speed_setting_panel.Visible = true;
                speed_hint_label.Text = "开启后您可自定义限速数值进行相关操作";
            }
            else
            {
                toggle_switch_btn.Image = Properties.Resources.off;
                toggle_switch_label.Text = "关";
                isSwitchOff = true;
                speed_setting_panel.Visible = false;
                speed_hint_label.Text = "关闭后您下载将不会限速";
            }
            configuration_modified = true;
        }

        /// <summary>
        /// Server port edits mark the configuration modified like the other text boxes.
        /// </summary>
        private void server_port_TextChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        private void protocol_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        /// <summary>
        /// Shared by the proxy address, port, username and password boxes.
        /// </summary>
        private void proxy_settings_CheckChanged(object sender, EventArgs e)
        {
            configuration_modified = true;
        }

        /// <summary>
        /// cua_tray was created with this.components, so disposing components here also removes the
        /// tray icon.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container that owns the components created in InitializeComponent, such as cua_tray;
        /// Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox speed_limit;
        private System.Windows.Forms.Label speed_limit_label;
        private System.Windows.Forms.Label enable_speed_limit_label;
        private System.Windows.Forms.Label kb_label;
        private System.Windows.Forms.TextBox cus_address;
        private System.Windows.Forms.Label cus_addr_label;
        private System.Windows.Forms.TextBox cua_port;
        private System.Windows.Forms.Label cua_port_label;
        private System.Windows.Forms.TextBox log_size;
        private System.Windows.Forms.Label log_size_label;
        private System.Windows.Forms.CheckBox log_verbose;
        private System.Windows.Forms.TextBox log_path;
        private System.Windows.Forms.Label log_path_label;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button save_button;
        private System.Windows.Forms.Label label_about_version;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label error_label;
        private System.Windows.Forms.NotifyIcon cua_tray;
        private System.Windows.Forms.Label label_support;
        private System.Windows.Forms.Label label_copyright;
        private System.Windows.Forms.Button fu_button;
        private System.Windows.Forms.Panel proxy_enable_group;
        private System.Windows.Forms.Panel proxy_type_group;
        private System.Windows.Forms.Label proxy_enable_label;
        private System.Windows.Forms.Label proxy_type_label;
        private System.Windows.Forms.RadioButton enable_proxy;
        private System.Windows.Forms.RadioButton disable_proxy;
        private System.Windows.Forms.Label proxy_addr_label;
        private System.Windows.Forms.Label proxy_port_label;
        private System.Windows.Forms.TextBox proxy_addr_text;
        private System.Windows.Forms.TextBox proxy_port_text;
        private System.Windows.Forms.RadioButton proxy_type_http;
        private System.Windows.Forms.RadioButton proxy_type_socks5;
        private System.Windows.Forms.Label proxy_username_label;
        private System.Windows.Forms.Label proxy_password_label;
        private System.Windows.Forms.TextBox proxy_username_text;
        private System.Windows.Forms.TextBox proxy_password_text;
        private System.Windows.Forms.LinkLabel more_options_label;
        private System.Windows.Forms.LinkLabel proxy_guide_label;
        private System.Windows.Forms.Panel title_bar;
        private System.Windows.Forms.Button close_btn;
        private System.Windows.Forms.Button max_btn;
        private System.Windows.Forms.Button min_btn;
        private System.Windows.Forms.PictureBox icon;
        private System.Windows.Forms.Label title_label;
        private System.Windows.Forms.Panel status_bar;
        private System.Windows.Forms.Label service_status;
        private System.Windows.Forms.Panel button_area_panel;
        private System.Windows.Forms.Label button_area_label;
        private System.Windows.Forms.Label save_button_info_label;
        private System.Windows.Forms.Label manual_label;
        private System.Windows.Forms.LinkLabel manual_link_label;
        private System.Windows.Forms.Panel basic_area_panel;
        private System.Windows.Forms.Label client_label;
        private System.Windows.Forms.Label server_label;
        private System.Windows.Forms.Label split_label;
        /// <summary>
        /// PictureBox used as a switch: toggle_switch_btn_Click swaps its on and off images.
        /// </summary>
        private System.Windows.Forms.PictureBox toggle_switch_btn;
        private System.Windows.Forms.Label toggle_switch_label;
        private System.Windows.Forms.Panel speed_setting_panel;
        private System.Windows.Forms.Label speed_config_label;
        private System.Windows.Forms.Label protocol_label;
        private System.Windows.Forms.TextBox server_port;
        private System.Windows.Forms.Label server_port_label;
        /// <summary>
        /// Set to DropDownList in InitializeComponent, so only the two items added in FormMain_Load
        /// can be picked, matching the HTTP and HTTPS index constants.
        /// </summary>
        private System.Windows.Forms.ComboBox protocol_list;
        private System.Windows.Forms.Label speed_hint_label;
        private System.Windows.Forms.Label fu_hint_label;

        /// <summary>
        /// Creates the controls, sets their appearance and position, and wires their events to the
        /// handlers above. Layout is suspended while controls are added to their panels and resumed
        /// at the end, so positions are computed once. The constructor must call it before using
        /// any control field.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.label_support = new System.Windows.Forms.Label();
            this.save_button = new System.Windows.Forms.Button();
            this.fu_button = new System.Windows.Forms.Button();
            this.error_label = new System.Windows.Forms.Label();
            this.label_copyright = new System.Windows.Forms.Label();
            this.label_about_version = new System.Windows.Forms.Label();
            this.cua_port_label = new System.Windows.Forms.Label();
            this.cua_port = new System.Windows.Forms.TextBox();
            this.cus_addr_label = new System.Windows.Forms.Label();
            this.cus_address = new System.Windows.Forms.TextBox();
            this.log_path_label = new System.Windows.Forms.Label();
            this.log_path = new System.Windows.Forms.TextBox();
            this.log_size_label = new System.Windows.Forms.Label();
            this.log_size = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.log_verbose = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.speed_limit = new System.Windows.Forms.TextBox();
            this.speed_limit_label = new System.Windows.Forms.Label();
            this.cua_tray = new System.Windows.Forms.NotifyIcon(this.components);
            this.enable_speed_limit_label = new System.Windows.Forms.Label();
            this.kb_label = new System.Windows.Forms.Label();
            this.proxy_enable_group = new System.Windows.Forms.Panel();
            this.proxy_enable_label = new System.Windows.Forms.Label();
            this.enable_proxy = new System.Windows.Forms.RadioButton();
            this.disable_proxy = new System.Windows.Forms.RadioButton();
            this.proxy_addr_label = new System.Windows.Forms.Label();
            this.proxy_addr_text = new System.Windows.Forms.TextBox();
            this.proxy_port_label = new System.Windows.Forms.Label();
            this.proxy_port_text = new System.Windows.Forms.TextBox();
            this.proxy_guide_label = new System.Windows.Forms.LinkLabel();
            this.proxy_type_group = new System.Windows.Forms.Panel();
            this.proxy_type_label = new System.Windows.Forms.Label();
            this.proxy_type_http = new System.Windows.Forms.RadioButton();
            this.proxy_type_socks5 = new System.Windows.Forms.RadioButton();
            this.proxy_username_label = new System.Windows.Forms.Label();
            this.proxy_username_text = new System.Windows.Forms.TextBox();
            this.proxy_password_label = new System.Windows.Forms.Label();
            this.proxy_password_text = new System.Windows.Forms.TextBox();
            this.more_options_label = new System.Windows.Forms.LinkLabel();
            this.title_bar = new System.Windows.Forms.Panel();
            this.title_label = new System.Windows.Forms.Label();
            this.icon = new System.Windows.Forms.PictureBox();
            this.min_btn = new System.Windows.Forms.Button();
            this.max_btn = new System.Windows.Forms.Button();
            this.close_btn = new System.Windows.Forms.Button();
            this.status_bar = new System.Windows.Forms.Panel();
            this.service_status = new System.Windows.Forms.Label();
            this.button_area_panel = new System.Windows.Forms.Panel();
            this.fu_hint_label = new System.Windows.Forms.Label();
            this.manual_link_label = new System.Windows.Forms.LinkLabel();
            this.manual_label = new System.Windows.Forms.Label();
            this.save_button_info_label = new System.Windows.Forms.Label();
            this.button_area_label = new System.Windows.Forms.Label();
            this.basic_area_panel = new System.Windows.Forms.Panel();
            this.speed_hint_label = new System.Windows.Forms.Label();
            this.protocol_list = new System.Windows.Forms.ComboBox();
            this.server_port_label = new System.Windows.Forms.Label();
            this.server_port = new System.Windows.Forms.TextBox();
            this.protocol_label = new System.Windows.Forms.Label();
            this.speed_setting_panel = new System.Windows.Forms.Panel();
            this.toggle_switch_label = new System.Windows.Forms.Label();
            this.toggle_switch_btn = new System.Windows.Forms.PictureBox();
            this.split_label = new System.Windows.Forms.Label();
            this.server_label = new System.Windows.Forms.Label();
            this.client_label = new System.Windows.Forms.Label();
            this.speed_config_label = new System.Windows.Forms.Label();
            this.title_bar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
            this.status_bar.SuspendLayout();
            this.button_area_panel.SuspendLayout();
            this.basic_area_panel.SuspendLayout();
            this.speed_setting_panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toggle_switch_btn)).BeginInit();
            this.SuspendLayout();
            // 
            // label_support
            // 
            this.label_support.Location = new System.Drawing.Point(0, 0);
            this.label_support.Name = "label_support";
            this.label_support.Size = new System.Drawing.Size(100, 23);
            this.label_support.TabIndex = 0;
            // 
            // save_button
            // 
            this.save_button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.save_button.FlatAppearance.BorderSize = 2;
            this.save_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.save_button.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.save_button.Location = new System.Drawing.Point(32, 65);
            this.save_button.Name = "save_button";
            this.save_button.Size = new System.Drawing.Size(120, 32);
            this.save_button.TabIndex = 11;
            this.save_button.Text = "保存";
            this.save_button.UseVisualStyleBackColor = true;
            this.save_button.Click += new System.EventHandler(this.Save_Click);
            // 
            // fu_button
            // 
            this.fu_button.BackColor = System.Drawing.Color.FromArgb(37, 151, 155);
            this.fu_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fu_button.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fu_button.ForeColor = System.Drawing.Color.White;
            this.fu_button.Location = new System.Drawing.Point(182, 65);
            this.fu_button.Margin = new System.Windows.Forms.Padding(0);
            this.fu_button.Name = "fu_button";
            this.fu_button.Size = new System.Drawing.Size(120, 32);
            this.fu_button.TabIndex = 18;
            this.fu_button.Text = "立即升级";
            this.fu_button.UseVisualStyleBackColor = false;
            this.fu_button.Click += new System.EventHandler(this.fu_button_Click);
            // 
            // error_label
            // 
            this.error_label.AutoSize = true;
            this.error_label.Font = new System.Drawing.Font("思源黑体 CN", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.error_label.ForeColor = System.Drawing.Color.FromArgb(219, 30, 30);
            this.error_label.Location = new System.Drawing.Point(400, 25);
            this.error_label.Name = "error_label";
            this.error_label.Size = new System.Drawing.Size(0, 19);
            this.error_label.TabIndex = 17;
            // 
            // label_copyright
            // 
            this.label_copyright.AutoSize = true;
            this.label_copyright.Font = new System.Drawing.Font("思源黑体 CN", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_copyright.ForeColor = System.Drawing.Color.FromArgb(198, 198, 198);
            this.label_copyright.Location = new System.Drawing.Point(29, 115);
            this.label_copyright.Name = "label_copyright";
            this.label_copyright.Size = new System.Drawing.Size(288, 16);
            this.label_copyright.TabIndex = 3;
            this.label_copyright.Text = "Copyright © 2019 – 2024 示例软件公司 版权所有";
            // 
            // label_about_version
            // 
            this.label_about_version.AutoSize = true;
            this.label_about_version.Font = new System.Drawing.Font("思源黑体 CN", 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_about_version.ForeColor = System.Drawing.Color.FromArgb(198, 198, 198);
            this.label_about_version.Location = new System.Drawing.Point(321, 115);
            this.label_about_version.Name = "label_about_version";
            this.label_about_version.Size = new System.Drawing.Size(85, 16);
            this.label_about_version.TabIndex = 0;
            this.label_about_version.Text = "版本号：2.0.4.1";
            // 
            // cua_port_label
            // 
            this.cua_port_label.AutoSize = true;
            this.cua_port_label.Font = new System.Drawing.Font("思源黑体 CN", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cua_port_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.cua_port_label.Location = new System.Drawing.Point(32, 47);
            this.cua_port_label.Name = "cua_port_label";
            this.cua_port_label.Size = new System.Drawing.Size(150, 22);
            this.cua_port_label.TabIndex = 0;
            this.cua_port_label.Text = "CMIT更新客户端端口";
            // 
            // cua_port
            // 
            this.cua_port.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cua_port.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cua_port.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cua_port.Location = new System.Drawing.Point(35, 79);
            this.cua_port.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.cua_port.Name = "cua_port";
            this.cua_port.Size = new System.Drawing.Size(330, 31);
            this.cua_port.TabIndex = 1;
            this.cua_port.Text = "8080";
            this.cua_port.TextChanged += new System.EventHandler(this.cua_port_TextChanged);
            // 
            // cus_addr_label
            // 
            this.cus_addr_label.AutoSize = true;
            this.cus_addr_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cus_addr_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.cus_addr_label.Location = new System.Drawing.Point(400, 47);
            this.cus_addr_label.Name = "cus_addr_label";
            this.cus_addr_label.Size = new System.Drawing.Size(160, 23);
            this.cus_addr_label.TabIndex = 2;
            this.cus_addr_label.Text = "CMIT更新服务器地址";
            // 
            // cus_address
            // 
            this.cus_address.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cus_address.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cus_address.Location = new System.Drawing.Point(405, 79);
            this.cus_address.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.cus_address.Name = "cus_address";
            this.cus_address.Size = new System.Drawing.Size(330, 31);
            this.cus_address.TabIndex = 3;
            this.cus_address.Text = "http://uc.vendor.example:80";
            this.cus_address.TextChanged += new System.EventHandler(this.cus_address_TextChanged);
            // 
            // log_path_label
            // 
            this.log_path_label.AutoSize = true;
            this.log_path_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.log_path_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.log_path_label.Location = new System.Drawing.Point(32, 124);
            this.log_path_label.Name = "log_path_label";
            this.log_path_label.Size = new System.Drawing.Size(106, 23);
            this.log_path_label.TabIndex = 12;
            this.log_path_label.Text = "日志保存路径";
            // 
            // log_path
            // 
            this.log_path.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.log_path.Location = new System.Drawing.Point(35, 152);
            this.log_path.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.log_path.Name = "log_path";
            this.log_path.Size = new System.Drawing.Size(330, 31);
            this.log_path.TabIndex = 13;
            this.log_path.Text = "C:\\Windows\\Logs";
            this.log_path.TextChanged += new System.EventHandler(this.log_path_TextChanged);
            // 
            // log_size_label
            // 
            this.log_size_label.AutoSize = true;
            this.log_size_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.log_size_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.log_size_label.Location = new System.Drawing.Point(32, 197);
            this.log_size_label.Name = "log_size_label";
            this.log_size_label.Size = new System.Drawing.Size(144, 23);
            this.log_size_label.TabIndex = 15;
            this.log_size_label.Text = "日志文件大小 (MB)";
            // 
            // log_size
            // 
            this.log_size.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.log_size.Location = new System.Drawing.Point(35, 229);
            this.log_size.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.log_size.MaxLength = 3;
            this.log_size.Name = "log_size";
            this.log_size.Size = new System.Drawing.Size(330, 31);
            this.log_size.TabIndex = 16;
            this.log_size.Text = "50";
            this.log_size.TextChanged += new System.EventHandler(this.log_size_TextChanged);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 100);
            this.panel2.TabIndex = 0;
            // 
            // log_verbose
            // 
            this.log_verbose.AutoSize = true;
            this.log_verbose.Location = new System.Drawing.Point(275, 264);
            this.log_verbose.Name = "log_verbose";
            this.log_verbose.Size = new System.Drawing.Size(99, 21);
            this.log_verbose.TabIndex = 14;
            this.log_verbose.Text = "输出详细日志";
            this.log_verbose.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 0;
            // 
            // speed_limit
            // 
            this.speed_limit.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.speed_limit.Location = new System.Drawing.Point(0, 64);
            this.speed_limit.Name = "speed_limit";
            this.speed_limit.Size = new System.Drawing.Size(330, 31);
            this.speed_limit.TabIndex = 8;
            this.speed_limit.Text = "100";
            this.speed_limit.TextChanged += new System.EventHandler(this.speed_limit_TextChanged);
            // 
            // speed_limit_label
            // 
            this.speed_limit_label.AutoSize = true;
            this.speed_limit_label.Font = new System.Drawing.Font("思源黑体 CN", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.speed_limit_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.speed_limit_label.Location = new System.Drawing.Point(0, 37);
            this.speed_limit_label.Name = "speed_limit_label";
            this.speed_limit_label.Size = new System.Drawing.Size(116, 22);
            this.speed_limit_label.TabIndex = 7;
            this.speed_limit_label.Text = "限速数值 (KB/s)";
            // 
            // cua_tray
            // 
            this.cua_tray.Icon = ((System.Drawing.Icon)(resources.GetObject("cua_tray.Icon")));
            this.cua_tray.Text = "示例更新系统 - 更新客户端";
            this.cua_tray.Visible = true;
            // 
            // enable_speed_limit_label
            // 
            this.enable_speed_limit_label.AutoSize = true;
            this.enable_speed_limit_label.Font = new System.Drawing.Font("思源黑体 CN", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.enable_speed_limit_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.enable_speed_limit_label.Location = new System.Drawing.Point(32, 317);
            this.enable_speed_limit_label.Name = "enable_speed_limit_label";
            this.enable_speed_limit_label.Size = new System.Drawing.Size(100, 22);
            this.enable_speed_limit_label.TabIndex = 0;
            this.enable_speed_limit_label.Text = "启用下载限速";
            // 
            // kb_label
            // 
            this.kb_label.AutoSize = true;
            this.kb_label.Font = new System.Drawing.Font("思源黑体 CN", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.kb_label.Location = new System.Drawing.Point(454, 97);
            this.kb_label.Name = "kb_label";
            this.kb_label.Size = new System.Drawing.Size(59, 30);
            this.kb_label.TabIndex = 0;
            this.kb_label.Text = "KB/s";
            // 
            // proxy_enable_group
            // 
            this.proxy_enable_group.Location = new System.Drawing.Point(0, 0);
            this.proxy_enable_group.Name = "proxy_enable_group";
            this.proxy_enable_group.Size = new System.Drawing.Size(200, 100);
            this.proxy_enable_group.TabIndex = 0;
            // 
            // proxy_enable_label
            // 
            this.proxy_enable_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_enable_label.Name = "proxy_enable_label";
            this.proxy_enable_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_enable_label.TabIndex = 0;
            // 
            // enable_proxy
            // 
            this.enable_proxy.Location = new System.Drawing.Point(0, 0);
            this.enable_proxy.Name = "enable_proxy";
            this.enable_proxy.Size = new System.Drawing.Size(104, 24);
            this.enable_proxy.TabIndex = 0;
            this.enable_proxy.CheckedChanged += new System.EventHandler(this.enable_proxy_CheckChanged);
            // 
            // disable_proxy
            // 
            this.disable_proxy.Location = new System.Drawing.Point(0, 0);
            this.disable_proxy.Name = "disable_proxy";
            this.disable_proxy.Size = new System.Drawing.Size(104, 24);
            this.disable_proxy.TabIndex = 0;
            // 
            // proxy_addr_label
            // 
            this.proxy_addr_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_addr_label.Name = "proxy_addr_label";
            this.proxy_addr_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_addr_label.TabIndex = 0;
            // 
            // proxy_addr_text
            // 
            this.proxy_addr_text.Location = new System.Drawing.Point(0, 0);
            this.proxy_addr_text.Name = "proxy_addr_text";
            this.proxy_addr_text.Size = new System.Drawing.Size(100, 21);
            this.proxy_addr_text.TabIndex = 0;
            this.proxy_addr_text.TextChanged += new System.EventHandler(this.proxy_settings_CheckChanged);
            // 
            // proxy_port_label
            // 
            this.proxy_port_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_port_label.Name = "proxy_port_label";
            this.proxy_port_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_port_label.TabIndex = 0;
            // 
            // proxy_port_text
            // 
            this.proxy_port_text.Location = new System.Drawing.Point(0, 0);
            this.proxy_port_text.Name = "proxy_port_text";
            this.proxy_port_text.Size = new System.Drawing.Size(100, 21);
            this.proxy_port_text.TabIndex = 0;
            this.proxy_port_text.TextChanged += new System.EventHandler(this.proxy_settings_CheckChanged);
            // 
            // proxy_guide_label
            // 
            this.proxy_guide_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_guide_label.Name = "proxy_guide_label";
            this.proxy_guide_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_guide_label.TabIndex = 0;
            // 
            // proxy_type_group
            // 
            this.proxy_type_group.Location = new System.Drawing.Point(0, 0);
            this.proxy_type_group.Name = "proxy_type_group";
            this.proxy_type_group.Size = new System.Drawing.Size(200, 100);
            this.proxy_type_group.TabIndex = 0;
            // 
            // proxy_type_label
            // 
            this.proxy_type_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_type_label.Name = "proxy_type_label";
            this.proxy_type_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_type_label.TabIndex = 0;
            // 
            // proxy_type_http
            // 
            this.proxy_type_http.Location = new System.Drawing.Point(0, 0);
            this.proxy_type_http.Name = "proxy_type_http";
            this.proxy_type_http.Size = new System.Drawing.Size(104, 24);
            this.proxy_type_http.TabIndex = 0;
            this.proxy_type_http.CheckedChanged += new System.EventHandler(this.proxy_type_CheckChanged);
            // 
            // proxy_type_socks5
            // 
            this.proxy_type_socks5.Location = new System.Drawing.Point(0, 0);
            this.proxy_type_socks5.Name = "proxy_type_socks5";
            this.proxy_type_socks5.Size = new System.Drawing.Size(104, 24);
            this.proxy_type_socks5.TabIndex = 0;
            this.proxy_type_socks5.CheckedChanged += new System.EventHandler(this.proxy_type_CheckChanged);
            // 
            // proxy_username_label
            // 
            this.proxy_username_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_username_label.Name = "proxy_username_label";
            this.proxy_username_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_username_label.TabIndex = 0;
            // 
            // proxy_username_text
            // 
            this.proxy_username_text.Location = new System.Drawing.Point(0, 0);
            this.proxy_username_text.Name = "proxy_username_text";
            this.proxy_username_text.Size = new System.Drawing.Size(100, 21);
            this.proxy_username_text.TabIndex = 0;
            this.proxy_username_text.TextChanged += new System.EventHandler(this.proxy_settings_CheckChanged);
            // 
            // proxy_password_label
            // 
            this.proxy_password_label.Location = new System.Drawing.Point(0, 0);
            this.proxy_password_label.Name = "proxy_password_label";
            this.proxy_password_label.Size = new System.Drawing.Size(100, 23);
            this.proxy_password_label.TabIndex = 0;
            // 
            // proxy_password_text
            // 
            this.proxy_password_text.Location = new System.Drawing.Point(0, 0);
            this.proxy_password_text.Name = "proxy_password_text";
            this.proxy_password_text.Size = new System.Drawing.Size(100, 21);
            this.proxy_password_text.TabIndex = 0;
            this.proxy_password_text.TextChanged += new System.EventHandler(this.proxy_settings_CheckChanged);
            // 
            // more_options_label
            // 
            this.more_options_label.Location = new System.Drawing.Point(0, 0);
            this.more_options_label.Name = "more_options_label";
            this.more_options_label.Size = new System.Drawing.Size(100, 23);
            this.more_options_label.TabIndex = 0;
            // 
            // title_bar
            // 
            this.title_bar.BackColor = System.Drawing.Color.White;
            this.title_bar.Controls.Add(this.title_label);
            this.title_bar.Controls.Add(this.icon);
            this.title_bar.Controls.Add(this.min_btn);
            this.title_bar.Controls.Add(this.max_btn);
            this.title_bar.Controls.Add(this.close_btn);
            this.title_bar.Dock = System.Windows.Forms.DockStyle.Top;
            this.title_bar.Location = new System.Drawing.Point(0, 0);
            this.title_bar.Name = "title_bar";
            this.title_bar.Size = new System.Drawing.Size(772, 48);
            this.title_bar.TabIndex = 2;
            this.title_bar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.title_bar_MouseDown);
            // 
            // title_label
            // 
            this.title_label.Font = new System.Drawing.Font("思源黑体 CN", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.title_label.ForeColor = System.Drawing.Color.FromArgb(28, 107, 110);
            this.title_label.Location = new System.Drawing.Point(60, 12);
            this.title_label.Name = "title_label";
            this.title_label.Size = new System.Drawing.Size(341, 26);
            this.title_label.TabIndex = 5;
            this.title_label.Text = "示例在线系统 - 更新客户端";
            this.title_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // icon
            // 
            this.icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.icon.Image = global::MelteMex.Properties.Resources.logo;
            this.icon.Location = new System.Drawing.Point(32, 11);
            this.icon.Name = "icon";
            this.icon.Size = new System.Drawing.Size(22, 26);
            this.icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.icon.TabIndex = 3;
            this.icon.TabStop = false;
            // 
            // min_btn
            // 
            this.min_btn.Dock = System.Windows.Forms.DockStyle.Right;
            this.min_btn.FlatAppearance.BorderSize = 0;
            this.min_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.min_btn.Image = global::MelteMex.Properties.Resources.min_small;
            this.min_btn.Location = new System.Drawing.Point(628, 0);
            this.min_btn.Name = "min_btn";
            this.min_btn.Size = new System.Drawing.Size(48, 48);
            this.min_btn.TabIndex = 2;
            this.min_btn.UseVisualStyleBackColor = true;
            this.min_btn.Click += new System.EventHandler(this.min_btn_Click);
            // 
            // max_btn
            // 
            this.max_btn.Dock = System.Windows.Forms.DockStyle.Right;
            this.max_btn.Enabled = false;
            this.max_btn.FlatAppearance.BorderSize = 0;
            this.max_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.max_btn.Image = global::MelteMex.Properties.Resources.max_small;
            this.max_btn.Location = new System.Drawing.Point(676, 0);
            this.max_btn.Name = "max_btn";
            this.max_btn.Size = new System.Drawing.Size(48, 48);
            this.max_btn.TabIndex = 1;
            this.max_btn.UseVisualStyleBackColor = true;
            // 
            // close_btn
            // 
            this.close_btn.BackColor = System.Drawing.Color.Transparent;
            this.close_btn.Dock = System.Windows.Forms.DockStyle.Right;
            this.close_btn.FlatAppearance.BorderSize = 0;
            this.close_btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.close_btn.Image = global::MelteMex.Properties.Resources.close_small;
            this.close_btn.Location = new System.Drawing.Point(724, 0);
            this.close_btn.Name = "close_btn";
            this.close_btn.Size = new System.Drawing.Size(48, 48);
            this.close_btn.TabIndex = 0;
            this.close_btn.UseVisualStyleBackColor = false;
            this.close_btn.Click += new System.EventHandler(this.close_btn_Click);
            this.close_btn.MouseEnter += new System.EventHandler(this.close_btn_MouseEnter);
            this.close_btn.MouseLeave += new System.EventHandler(this.close_btn_MouseLeave);
            // 
            // status_bar
            // 
            this.status_bar.BackColor = System.Drawing.Color.FromArgb(246, 240, 240);
            this.status_bar.Controls.Add(this.service_status);
            this.status_bar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.status_bar.Location = new System.Drawing.Point(0, 572);
            this.status_bar.Name = "status_bar";
            this.status_bar.Size = new System.Drawing.Size(772, 28);
            this.status_bar.TabIndex = 3;
            // 
            // service_status
            // 
            this.service_status.Font = new System.Drawing.Font("思源黑体 CN", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.service_status.Location = new System.Drawing.Point(32, 3);
            this.service_status.Name = "service_status";
            this.service_status.Size = new System.Drawing.Size(300, 20);
            this.service_status.TabIndex = 0;
            // 
            // button_area_panel
            // 
            this.button_area_panel.BackColor = System.Drawing.Color.White;
            this.button_area_panel.Controls.Add(this.fu_hint_label);
            this.button_area_panel.Controls.Add(this.manual_link_label);
            this.button_area_panel.Controls.Add(this.manual_label);
            this.button_area_panel.Controls.Add(this.label_copyright);
            this.button_area_panel.Controls.Add(this.fu_button);
            this.button_area_panel.Controls.Add(this.save_button);
            this.button_area_panel.Controls.Add(this.label_about_version);
            this.button_area_panel.Controls.Add(this.save_button_info_label);
            this.button_area_panel.Controls.Add(this.button_area_label);
            this.button_area_panel.Controls.Add(this.error_label);
            this.button_area_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.button_area_panel.Location = new System.Drawing.Point(0, 438);
            this.button_area_panel.Name = "button_area_panel";
            this.button_area_panel.Size = new System.Drawing.Size(772, 134);
            this.button_area_panel.TabIndex = 4;
            // 
            // fu_hint_label
            // 
            this.fu_hint_label.AutoSize = true;
            this.fu_hint_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fu_hint_label.ForeColor = System.Drawing.Color.FromArgb(30, 136, 219);
            this.fu_hint_label.Location = new System.Drawing.Point(348, 70);
            this.fu_hint_label.Name = "fu_hint_label";
            this.fu_hint_label.Size = new System.Drawing.Size(202, 23);
            this.fu_hint_label.TabIndex = 22;
            this.fu_hint_label.Text = "立即开始操作系统版本升级";
            // 
            // manual_link_label
            // 
            this.manual_link_label.AutoSize = true;
            this.manual_link_label.Font = new System.Drawing.Font("思源黑体 CN", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.manual_link_label.ForeColor = System.Drawing.Color.FromArgb(219, 30, 30);
            this.manual_link_label.LinkColor = System.Drawing.Color.Red;
            this.manual_link_label.Location = new System.Drawing.Point(659, 113);
            this.manual_link_label.Name = "manual_link_label";
            this.manual_link_label.Size = new System.Drawing.Size(73, 19);
            this.manual_link_label.TabIndex = 21;
            this.manual_link_label.TabStop = true;
            this.manual_link_label.Text = "\"点击此处\"";
            this.manual_link_label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.manual_link_label_LinkClicked);
            // 
            // manual_label
            // 
            this.manual_label.AutoSize = true;
            this.manual_label.Font = new System.Drawing.Font("思源黑体 CN", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.manual_label.ForeColor = System.Drawing.Color.FromArgb(219, 30, 30);
            this.manual_label.Location = new System.Drawing.Point(490, 113);
            this.manual_label.Name = "manual_label";
            this.manual_label.Size = new System.Drawing.Size(171, 19);
            this.manual_label.TabIndex = 20;
            this.manual_label.Text = "*常见问题解决办法如有疑问";
            // 
            // save_button_info_label
            // 
            this.save_button_info_label.AutoSize = true;
            this.save_button_info_label.BackColor = System.Drawing.Color.White;
            this.save_button_info_label.Font = new System.Drawing.Font("思源黑体 CN", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.save_button_info_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.save_button_info_label.Location = new System.Drawing.Point(160, 23);
            this.save_button_info_label.Name = "save_button_info_label";
            this.save_button_info_label.Size = new System.Drawing.Size(178, 19);
            this.save_button_info_label.TabIndex = 19;
            this.save_button_info_label.Text = "（配置设置完成后点击保存）";
            // 
            // button_area_label
            // 
            this.button_area_label.AutoSize = true;
            this.button_area_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_area_label.Location = new System.Drawing.Point(32, 20);
            this.button_area_label.Name = "button_area_label";
            this.button_area_label.Size = new System.Drawing.Size(122, 23);
            this.button_area_label.TabIndex = 18;
            this.button_area_label.Text = "保存配置与升级";
            // 
            // basic_area_panel
            // 
            this.basic_area_panel.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.basic_area_panel.Controls.Add(this.speed_hint_label);
            this.basic_area_panel.Controls.Add(this.protocol_list);
            this.basic_area_panel.Controls.Add(this.server_port_label);
            this.basic_area_panel.Controls.Add(this.server_port);
            this.basic_area_panel.Controls.Add(this.protocol_label);
            this.basic_area_panel.Controls.Add(this.speed_setting_panel);
            this.basic_area_panel.Controls.Add(this.toggle_switch_label);
            this.basic_area_panel.Controls.Add(this.toggle_switch_btn);
            this.basic_area_panel.Controls.Add(this.enable_speed_limit_label);
            this.basic_area_panel.Controls.Add(this.split_label);
            this.basic_area_panel.Controls.Add(this.log_size);
            this.basic_area_panel.Controls.Add(this.log_size_label);
            this.basic_area_panel.Controls.Add(this.log_path);
            this.basic_area_panel.Controls.Add(this.log_path_label);
            this.basic_area_panel.Controls.Add(this.cus_address);
            this.basic_area_panel.Controls.Add(this.cua_port);
            this.basic_area_panel.Controls.Add(this.cua_port_label);
            this.basic_area_panel.Controls.Add(this.cus_addr_label);
            this.basic_area_panel.Controls.Add(this.server_label);
            this.basic_area_panel.Controls.Add(this.client_label);
            this.basic_area_panel.Controls.Add(this.speed_config_label);
            this.basic_area_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basic_area_panel.Location = new System.Drawing.Point(0, 48);
            this.basic_area_panel.Name = "basic_area_panel";
            this.basic_area_panel.Size = new System.Drawing.Size(772, 390);
            this.basic_area_panel.TabIndex = 5;
            // 
            // speed_hint_label
            // 
            this.speed_hint_label.AutoSize = true;
            this.speed_hint_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.speed_hint_label.ForeColor = System.Drawing.Color.FromArgb(30, 136, 219);
            this.speed_hint_label.Location = new System.Drawing.Point(180, 335);
            this.speed_hint_label.Name = "speed_hint_label";
            this.speed_hint_label.Size = new System.Drawing.Size(58, 23);
            this.speed_hint_label.TabIndex = 26;
            this.speed_hint_label.Text = "关闭后";
            // 
            // protocol_list
            // 
            this.protocol_list.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocol_list.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.protocol_list.FormattingEnabled = true;
            this.protocol_list.Location = new System.Drawing.Point(405, 152);
            this.protocol_list.Name = "protocol_list";
            this.protocol_list.Size = new System.Drawing.Size(330, 31);
            this.protocol_list.TabIndex = 25;
            this.protocol_list.SelectedIndexChanged += new System.EventHandler(this.protocol_list_SelectedIndexChanged);
            // 
            // server_port_label
            // 
            this.server_port_label.AutoSize = true;
            this.server_port_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.server_port_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.server_port_label.Location = new System.Drawing.Point(400, 197);
            this.server_port_label.Name = "server_port_label";
            this.server_port_label.Size = new System.Drawing.Size(160, 23);
            this.server_port_label.TabIndex = 24;
            this.server_port_label.Text = "CMIT更新服务器端口";
            // 
            // server_port
            // 
            this.server_port.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.server_port.Location = new System.Drawing.Point(405, 229);
            this.server_port.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.server_port.Name = "server_port";
            this.server_port.Size = new System.Drawing.Size(330, 31);
            this.server_port.TabIndex = 23;
            this.server_port.TextChanged += new System.EventHandler(this.server_port_TextChanged);
            // 
            // protocol_label
            // 
            this.protocol_label.AutoSize = true;
            this.protocol_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.protocol_label.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.protocol_label.Location = new System.Drawing.Point(400, 124);
            this.protocol_label.Name = "protocol_label";
            this.protocol_label.Size = new System.Drawing.Size(176, 23);
            this.protocol_label.TabIndex = 22;
            this.protocol_label.Text = "CMIT更新服务传输协议";
            // 
            // speed_setting_panel
            // 
            this.speed_setting_panel.Controls.Add(this.kb_label);
            this.speed_setting_panel.Controls.Add(this.speed_limit);
            this.speed_setting_panel.Controls.Add(this.speed_limit_label);
            this.speed_setting_panel.Location = new System.Drawing.Point(405, 280);
            this.speed_setting_panel.Name = "speed_setting_panel";
            this.speed_setting_panel.Size = new System.Drawing.Size(331, 98);
            this.speed_setting_panel.TabIndex = 21;
            this.speed_setting_panel.Visible = false;
            // 
            // toggle_switch_label
            // 
            this.toggle_switch_label.AutoSize = true;
            this.toggle_switch_label.Font = new System.Drawing.Font("思源黑体 CN", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toggle_switch_label.Location = new System.Drawing.Point(121, 347);
            this.toggle_switch_label.Name = "toggle_switch_label";
            this.toggle_switch_label.Size = new System.Drawing.Size(31, 28);
            this.toggle_switch_label.TabIndex = 20;
            this.toggle_switch_label.Text = "关";
            // 
            // toggle_switch_btn
            // 
            this.toggle_switch_btn.BackColor = System.Drawing.Color.Transparent;
            this.toggle_switch_btn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toggle_switch_btn.Image = global::MelteMex.Properties.Resources.off;
            this.toggle_switch_btn.InitialImage = null;
            this.toggle_switch_btn.Location = new System.Drawing.Point(36, 347);
            this.toggle_switch_btn.Name = "toggle_switch_btn";
            this.toggle_switch_btn.Size = new System.Drawing.Size(54, 28);
            this.toggle_switch_btn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.toggle_switch_btn.TabIndex = 19;
            this.toggle_switch_btn.TabStop = false;
            this.toggle_switch_btn.Click += new System.EventHandler(this.toggle_switch_btn_Click);
            // 
            // split_label
            // 
            this.split_label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.split_label.Location = new System.Drawing.Point(32, 273);
            this.split_label.Name = "split_label";
            this.split_label.Size = new System.Drawing.Size(708, 2);
            this.split_label.TabIndex = 17;
            this.split_label.Text = "xxx";
            // 
            // server_label
            // 
            this.server_label.AutoSize = true;
            this.server_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.server_label.Location = new System.Drawing.Point(400, 14);
            this.server_label.Name = "server_label";
            this.server_label.Size = new System.Drawing.Size(106, 23);
            this.server_label.TabIndex = 1;
            this.server_label.Text = "服务器端配置";
            // 
            // client_label
            // 
            this.client_label.AutoSize = true;
            this.client_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.client_label.Location = new System.Drawing.Point(32, 14);
            this.client_label.Name = "client_label";
            this.client_label.Size = new System.Drawing.Size(90, 23);
            this.client_label.TabIndex = 0;
            this.client_label.Text = "客户端配置";
            // 
            // speed_config_label
            // 
            this.speed_config_label.AutoSize = true;
            this.speed_config_label.Font = new System.Drawing.Font("思源黑体 CN", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.speed_config_label.Location = new System.Drawing.Point(32, 282);
            this.speed_config_label.Name = "speed_config_label";
            this.speed_config_label.Size = new System.Drawing.Size(106, 23);
            this.speed_config_label.TabIndex = 18;
            this.speed_config_label.Text = "网络速率配置";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(772, 600);
            this.Controls.Add(this.basic_area_panel);
            this.Controls.Add(this.button_area_panel);
            this.Controls.Add(this.status_bar);
            this.Controls.Add(this.title_bar);
            this.Font = new System.Drawing.Font("思源黑体 CN", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "示例在线系统 - 更新客户端";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.title_bar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
            this.status_bar.ResumeLayout(false);
            this.button_area_panel.ResumeLayout(false);
            this.button_area_panel.PerformLayout();
            this.basic_area_panel.ResumeLayout(false);
            this.basic_area_panel.PerformLayout();
            this.speed_setting_panel.ResumeLayout(false);
            this.speed_setting_panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toggle_switch_btn)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
