/*
 * Starts the Windows Forms application with visual styles enabled and runs frmDiagnosis as the
 * main form until it closes.
 */
namespace DiagnosisEasyMailTool {
    internal static class Program {
        #region Application Entry
        [System.STAThread]
        private static void Main() {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new frmDiagnosis());
        }
        #endregion
    }
}
