using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelteMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The configuration tool's window, shown as Program shows it, with its controls by name.
    /// </summary>
    public sealed class Window : IDisposable
    {
        public readonly FormMain Form = new FormMain();

        public Window()
        {
            Form.Show();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Text(string control)
        {
            return Get<Control>(control).Text;
        }

        /// <summary>
        /// Handles the window's messages until done holds, for ten seconds at most.
        /// </summary>
        public static void Until(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool held;
            while (!(held = done()) && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(held);
        }

        /// <summary>
        /// Answers the next message box with answer and returns its text.
        /// </summary>
        public static string Answer(DialogResult answer, Action action)
        {
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
                if (box != null)
                {
                    timer.Stop();
                    text = string.Join(" ", box.Controls.Cast<Control>().Select(control => control.Text)) + box.Text;
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return text;
        }

        public void Dispose()
        {
            Form.StopMonitorThread();
            Until(() => Get<AutoResetEvent>("monitor_stop").WaitOne(0));
            Until(() => Get<AutoResetEvent>("download_stop").WaitOne(0));
            Form.Dispose();
        }
    }
}
