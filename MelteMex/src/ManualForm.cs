/*
 * Builds the help window that explains, in Chinese, the accepted value of each configuration field
 * and the meaning of each status-bar message. Each section gets a title label and a text label at
 * fixed offsets, inside a window as wide as the main form's panel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MelteMex
{
    /// <summary>
    /// 使用说明窗口
    /// </summary>
    public class ManualForm : Form
    {
        public ManualForm()
        {
            // The first title sits at y 15 and its 145-pixel text at 40, so that text ends at 185
            // and the second section starts at 195. The second text then runs from 220 to 320,
            // inside the 330-pixel client height set below.
            AddSection("配置项", 15, 145,
                "CMIT更新客户端端口：客户端监听的端口，范围 0-65535。\n" +
                "CMIT更新服务器地址：更新服务器的域名或 IP 地址。\n" +
                "CMIT更新服务器端口：更新服务器的端口，范围 0-65535。\n" +
                "CMIT更新服务传输协议：HTTP 或 HTTPS。\n" +
                "日志保存路径：已存在的文件夹。\n" +
                "日志文件大小 (MB)：1-100 的整数。\n" +
                "启用下载限速：开启后填写限速数值 (KB/s)，为不以 0 开头的整数；关闭后下载不限速。\n" +
                "配置设置完成后点击“保存”写入配置文件，并可选择重启服务使配置生效。");
            AddSection("状态栏", 195, 100,
                "GALDELIO 更新客户端服务未安装：没有找到更新客户端服务，请重新安装更新客户端。\n" +
                "GALDELIO 更新客户端服务未运行：服务已安装但已停止，保存配置时选择重启服务即可启动。\n" +
                "GALDELIO 更新客户端服务运行中：服务正常运行。\n" +
                "更新文件下载进行中：服务正在下载更新文件，其后为下载进度。\n" +
                "“立即升级”：已下载操作系统升级文件时显示，点击开始版本升级。");
            ClientSize = new Size(FormMain.kPanelWidth, 330);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "使用说明";
        }

        /// <summary>
        /// 添加一段说明：标题及其内容
        /// </summary>
        private void AddSection(string title, int top, int height, string text)
        {
            Label title_label = new Label();
            title_label.Font = FormMain.kLabelFont;
            title_label.Location = new Point(20, top);
            title_label.Size = FormMain.kLabelSize;
            title_label.Text = title;

            Label text_label = new Label();
            text_label.Font = FormMain.kTextboxFont;
            text_label.Location = new Point(20, top + 25);
            // The text label is 40 pixels narrower than the panel, which gives a 20-pixel right
            // margin to match the 20-pixel left offset.
            text_label.Size = new Size(FormMain.kPanelWidth - 40, height);
            text_label.Text = text;

            Controls.Add(title_label);
            Controls.Add(text_label);
        }
    }
}
