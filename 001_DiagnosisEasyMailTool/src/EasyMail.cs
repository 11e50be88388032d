using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace DiagnosisEasyMailTool {
    /// <summary>
    /// The diagnosis of one product, in five groups: 0 Outlook processes, 1 the add-in's load state,
    /// 2 the environment, 3 files and components, 4 Outlook. The products override the checks of
    /// groups 1 and 3; each group ends with a completion event that sets its label's image.
    /// </summary>
    internal class EasyMail {
        public event EventHandler<DiagnosisStartEventArgs> DiagnosisStartEventHandler;
        public event EventHandler<DiagnosisProgressEventArgs> DiagnosisProgressEventHandler;
        public event EventHandler<DiagnosisCompletedEventArgs> DiagnosisCompletedEventHandler;

        /// <summary>The step reached in the current group.</summary>
        protected int mStep;
        /// <summary>The result of the current group.</summary>
        protected bool mSuccessful;

        /// <summary>
        /// Runs every group in order. True when the diagnosis ran to its end.
        /// </summary>
        public bool Diagnosis() {
            DiagnosisOutlookProcess();
            DiagnosisAddinItems();
            DiagnosisEnvironment();
            DiagnosisFiles();
            DiagnosisCOMComponentRegist();
            DiagnosisOutlookInstalled();
            return true;
        }

        protected void OnStartRaise(int max, string text) {
            if (DiagnosisStartEventHandler != null)
                DiagnosisStartEventHandler(this, new DiagnosisStartEventArgs(max, text));
        }

        protected void OnProgressRaise(int group, int value, string text) {
            if (DiagnosisProgressEventHandler != null)
                DiagnosisProgressEventHandler(this, new DiagnosisProgressEventArgs(group, value, text));
        }

        protected void OnCompletedRaise(bool successful, int group) {
            if (DiagnosisCompletedEventHandler != null)
                DiagnosisCompletedEventHandler(this, new DiagnosisCompletedEventArgs(successful, group));
        }

        /// <summary>
        /// Group 3 starts here: its steps count from zero.
        /// </summary>
        protected virtual void DiagnosisFiles() {
            mStep = 0;
        }

        /// <summary>
        /// The components are the product's own; the group's completion is raised by the product.
        /// </summary>
        protected virtual void DiagnosisCOMComponentRegist() {
        }

        /// <summary>
        /// A product without an add-in has nothing to repair.
        /// </summary>
        protected virtual void DiagnosisAddinItems() {
            OnCompletedRaise(true, 1);
        }

        /// <summary>
        /// Registers a COM server with regsvr32, silently, when the file exists.
        /// </summary>
        protected void RegistCOMComponment(string fileName) {
            if (System.IO.File.Exists(fileName)) {
                Process p = new Process();
                p.StartInfo.FileName = "regsvr32";
                p.StartInfo.Arguments = "/s \"" + fileName + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                p.WaitForExit();
                p.Close();
            }
        }

        /// <summary>
        /// Group 0: the repairs take effect only while Outlook is not running.
        /// </summary>
        private void DiagnosisOutlookProcess() {
            OnStartRaise(1, Utils.GetMessage("Message_0003"));
            bool running = Process.GetProcessesByName("OUTLOOK").Length > 0;
            OnProgressRaise(0, 1, running ? Utils.GetMessage("Message_0006") : "");
            OnCompletedRaise(!running, 0);
        }

        /// <summary>
        /// Group 2: the add-ins need the .NET Framework 2.0 or later.
        /// </summary>
        private void DiagnosisEnvironment() {
            OnStartRaise(1, Utils.GetMessage("Message_0007"));
            bool runtime = Environment.Version.Major >= 2;
            OnProgressRaise(2, 1, runtime ? "" : Utils.GetMessage("Message_0008"));
            OnCompletedRaise(runtime, 2);
        }

        /// <summary>
        /// Group 4: Outlook is installed when Windows knows the path of OUTLOOK.EXE.
        /// </summary>
        private void DiagnosisOutlookInstalled() {
            OnStartRaise(1, Utils.GetMessage("Message_0009"));
            bool installed = Utils.ExistsKey(Registry.LocalMachine, @"Software\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE");
            OnProgressRaise(4, 1, installed ? "" : Utils.GetMessage("Message_0010"));
            OnCompletedRaise(installed, 4);
        }
    }
}
