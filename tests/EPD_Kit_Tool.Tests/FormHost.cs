using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EPD_Kit_Tool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EPD_Kit_Tool.Tests
{
    /// <summary>
    /// Runs formMain on its own UI thread, as Program.Main does, and works its controls from there.
    /// </summary>
    public sealed class FormHost : IDisposable
    {
        public formMain Form;
        private readonly Thread ui;

        public FormHost()
        {
            ManualResetEvent loaded = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                Form = new formMain();
                Form.Load += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(loaded.WaitOne(30000), "formMain did not load");
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public void Do(Action action)
        {
            Form.Invoke(action);
        }

        public T Do<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>Shows the button's tab, as a user would, and clicks it.</summary>
        public void Click(string button)
        {
            Do(() =>
            {
                Button b = Get<Button>(button);
                for (Control c = b.Parent; c != null; c = c.Parent)
                    if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
                b.PerformClick();
            });
        }

        public string Log
        {
            get { return Do(() => Get<RichTextBox>("rtbSystem").Text); }
        }

        /// <summary>Waits until the log holds the text; pumps nothing itself, the UI thread runs on.</summary>
        public bool WaitLog(string text, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                if (Log.Contains(text)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public object Field(string name)
        {
            return Do(() => typeof(formMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
        }

        public void Dispose()
        {
            try { Do(() => Form.Close()); } catch (InvalidOperationException) { }
            ui.Join(10000);
        }
    }
}
