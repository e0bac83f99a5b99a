using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using btio42Config;
using Xunit;

namespace btio42Config.Tests
{
    /// <summary>Drives the real forms: finds their controls, clicks, and runs their timers.</summary>
    static class Ui
    {
        public static MainForm Start()
        {
            MainForm main = new MainForm();
            main.Show();
            Pump(() => Text(main, "StatusBox_txtbx") != "");
            return main;
        }

        /// <summary>Runs the message loop until the condition holds or the seconds have passed.</summary>
        public static bool Pump(Func<bool> until, double seconds = 5)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(2);
            }
            return until();
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static string Text(Form form, string name)
        {
            return Get<Control>(form, name).Text;
        }

        public static void Type(Form form, string name, string text)
        {
            Get<Control>(form, name).Text = text;
        }

        public static void Click(Form form, string name)
        {
            Get<Button>(form, name).PerformClick();
        }

        public static void Tick(Form form, string name, bool check)
        {
            Get<CheckBox>(form, name).Checked = check;
        }

        /// <summary>Clicks the button and returns the text of the message box it shows, closing it.</summary>
        public static string MessageOf(Form form, string button)
        {
            string shown = null;
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 20 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
            };
            closer.Start();
            Click(form, button);
            closer.Dispose();
            return shown;
        }

        /// <summary>Clicks the button and waits until the worker has served the request that it raised.</summary>
        public static void ClickServed(Form form, string button)
        {
            StickData sdata = StickData.Get();
            sdata.done = 0;
            Click(form, button);
            Assert.True(Pump(() => sdata.trigger == 0 && sdata.done == 1), "the request was not served");
        }

        /// <summary>Calls the form's protected On... method, which raises the event of that name.</summary>
        public static void Raise(Form form, string method)
        {
            typeof(Form).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
        }

        /// <summary>The newest window of that type that a click on the owner opened.</summary>
        public static T Owned<T>(Form owner) where T : Form
        {
            return owner.OwnedForms.OfType<T>().Last();
        }
    }
}
