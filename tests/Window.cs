using System;
using System.Collections.Generic;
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
        /// Raises one of a control's events as the user's click or press does, through its On method.
        /// </summary>
        public void Raise(string control, string method, EventArgs e)
        {
            Control target = Get<Control>(control);
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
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
        /// Runs action and answers each message box that it shows with answer; returns their texts.
        /// </summary>
        public static List<string> Answer(DialogResult answer, Action action)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.Modal && form.DialogResult == DialogResult.None).ToList())
                {
                    // Mono's message box draws its text, which it keeps in msgbox_text.
                    texts.Add(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) + " " + box.Text);
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return texts;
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
