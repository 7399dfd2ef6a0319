using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EPD_Kit_Tool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EPD_Kit_Tool.Tests
{
    /// <summary>
    /// Shows a formMain on the one UI thread that the tests share (Mono's X11 driver wants a
    /// single one), and works its controls from there.
    /// </summary>
    public sealed class FormHost : IDisposable
    {
        private static readonly Control ui = StartUiThread();
        public readonly formMain Form;

        private static Control StartUiThread()
        {
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                // Under Mono the quit that ends a nested Application.Run(form) ends this loop too.
                while (true) Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return control;
        }

        /// <summary>Set when Application.Run of the form, as Program.Main runs it, has returned.</summary>
        public readonly ManualResetEvent RunEnded = new ManualResetEvent(false);

        public FormHost(bool run = false)
        {
            Form = (formMain)ui.Invoke(new Func<formMain>(() => new formMain()));
            // With run, the form is shown by Application.Run before the Show below is reached.
            if (run) ui.BeginInvoke(new Action(() => { Application.Run(Form); RunEnded.Set(); }));
            ui.Invoke(new Action(() => Form.Show()));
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

        /// <summary>Waits until the condition, read on the UI thread, holds.</summary>
        public bool Wait(Func<bool> condition, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                if (Do(condition)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public bool WaitLog(string text, int ms = 15000)
        {
            return Wait(() => Get<RichTextBox>("rtbSystem").Text.Contains(text), ms);
        }

        /// <summary>Scans, picks the kit on the port and connects, as a user does.</summary>
        public void ScanAndConnect(string port)
        {
            Click("btnScan");
            Do(() =>
            {
                ComboBox com = Get<ComboBox>("cobCOM");
                for (int i = 0; i < com.Items.Count; i++)
                    if (com.Items[i].ToString().EndsWith("(" + port + ")")) com.SelectedIndex = i;
            });
            Click("btnConnect");
            Assert.True(WaitLog("Temperature is"), Log);
        }

        /// <summary>Clicks a button that opens a dialog, and answers the dialog of that title.</summary>
        public void ClickAndAnswer(string button, string title, string answer, string file = null)
        {
            Form.BeginInvoke(new Action(() => Click(button)));
            Form dialog = null;
            Assert.True(Wait(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title)) != null));
            // Mono's file dialog lists the folder on a thread of its own; closing it before that
            // ends locks it up, as it would for a user as quick.
            Thread.Sleep(1000);
            Do(() =>
            {
                if (file != null)
                    dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                dialog.Controls.OfType<Button>().Single(b => b.Text == answer).PerformClick();
            });
        }

        public object Field(string name)
        {
            return Do(() => typeof(formMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
        }

        public void Dispose()
        {
            Do(() => Form.Close());
        }
    }
}
