using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    /// <summary>
    /// Drives modal windows from a timer: each step runs on the UI thread after the previous one,
    /// while a dialog or a message box is open. A failing step closes every window, so the run
    /// goes on, and is thrown again by Run.
    /// </summary>
    internal static class Ui {
        public static void Run(Action open, params Action[] steps) {
            Queue<Action> queue = new Queue<Action>(steps);
            Exception failure = null;
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += delegate {
                timer.Stop();
                if (queue.Count == 0) return;
                Action step = queue.Dequeue();
                // Posted, not run in the tick, so that the timer ticks again inside a modal
                // window that the step opens.
                Top().BeginInvoke((MethodInvoker)delegate {
                    timer.Start();
                    try {
                        step();
                    } catch (Exception ex) {
                        failure = failure ?? ex;
                        queue.Clear();
                        for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Close();
                    }
                });
            };
            timer.Start();
            try {
                open();
                DateTime deadline = DateTime.Now.AddSeconds(20);
                while (queue.Count > 0 && failure == null && DateTime.Now < deadline) Application.DoEvents();
            } finally {
                timer.Dispose();
            }
            if (failure != null) throw new Exception("step failed", failure);
            Assert.Empty(queue);
        }

        /// <summary>
        /// Deletes each key itself: Mono's registry fails when a key that holds values goes with
        /// its parent.
        /// </summary>
        public static void DeleteKeys(params string[] keys) {
            foreach (string key in keys) Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        /// <summary>The texts of a window's controls, one a line.</summary>
        public static string Shown(Form form) {
            string shown = "";
            foreach (Control control in form.Controls) shown += control.Text + "\n";
            return shown;
        }

        /// <summary>The window opened last.</summary>
        public static Form Top() {
            return Application.OpenForms[Application.OpenForms.Count - 1];
        }

        public static T Top<T>() where T : Form {
            return Assert.IsAssignableFrom<T>(Top());
        }

        /// <summary>Closes the message box on top and returns its text.</summary>
        public static string CloseMessage() {
            Form box = Top();
            Assert.Equal("MessageBoxForm", box.GetType().Name);
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Close();
            return text;
        }

        public static T Get<T>(object owner, string field) {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Raises a control's protected On... method, as a user's action does.</summary>
        public static void Raise(Control control, string method, EventArgs e) {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }
}
