using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    /// <summary>
    /// Drives modal windows from a timer: each step runs on the UI thread after the previous one,
    /// while a dialog or a message box is open. A step that needs a state begins with WaitFor and
    /// is tried again on each tick until that state is reached. A failing step, or the time
    /// limit, closes every window, so the run ends, and Run throws the step's own exception.
    /// </summary>
    internal static class Ui {
        private const int TimeLimitSeconds = 60;

        private class NotReady : Exception {
        }

        /// <summary>First in a step: ends it here, to be tried again on the next tick, until ready holds.</summary>
        public static void WaitFor(Func<bool> ready) {
            if (!ready()) throw new NotReady();
        }

        public static void Run(Action open, params Action[] steps) {
            int next = 0, done = 0;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(TimeLimitSeconds);
            // Steps are posted through a window of the harness's own, so that no tick depends on
            // the windows that the steps open and close.
            Control poster = new Control();
            poster.CreateControl();
            Timer timer = new Timer { Interval = 150 };
            Action<Exception> fail = delegate (Exception ex) {
                failure = failure ?? ex;
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--) {
                    Form form = Application.OpenForms[i];
                    form.Close();
                    // Mono ignores Close on a window that a disposed dialog left disabled.
                    if (form.Visible) form.Dispose();
                }
            };
            timer.Tick += delegate {
                try {
                    if (failure != null) return;
                    if (DateTime.Now > deadline)
                        throw new TimeoutException("The time limit of " + TimeLimitSeconds + " s passed with " + done + " of " + steps.Length + " steps done.");
                    if (next == steps.Length) return;
                    int index = next++;
                    timer.Stop();
                    // Posted, not run in the tick, so that the timer ticks again inside a modal
                    // window that the step opens.
                    poster.BeginInvoke((MethodInvoker)delegate {
                        timer.Start();
                        try {
                            steps[index]();
                            done++;
                        } catch (NotReady) {
                            next = index;
                        } catch (Exception ex) {
                            fail(ex);
                        }
                    });
                } catch (Exception ex) {
                    fail(ex);
                }
            };
            timer.Start();
            try {
                open();
                while (done < steps.Length && failure == null) Application.DoEvents();
            } finally {
                timer.Dispose();
                poster.Dispose();
            }
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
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
            Assert.NotEmpty(Application.OpenForms);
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
