/*
 * A WinForms window that runs one product's diagnosis and shows its results. The constructor sets
 * Utils.culture from the registry before InitializeComponent, because the form's
 * ComponentResourceManager reads that culture when it is constructed. The Diagnose button builds
 * the EasyMail subclass named in Settings.Default.Product, subscribes to its start, progress and
 * completed events, and runs it synchronously. Those handlers fill the grouped list, the progress
 * bar and the status-label icons, and each calls Application.DoEvents so that clicks are still
 * processed during the run. The Report button turns the list into HTML in a new Outlook mail
 * draft.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DiagnosisEasyMailTool.Properties;
using System.Security.Permissions;


using Microsoft.Win32;

namespace DiagnosisEasyMailTool
{
    public partial class frmDiagnosis : Form
    {
        // While a diagnosis runs, Cancel or closing the window waits for its end, so that no
        // later event of the diagnosis reaches a disposed form.
        private bool mDiagnosing;
        /// <summary>
        /// Set by Cancel or by a close attempt during a run; the finally block of btnDiagnose_Click
        /// reads it and disposes the form once the run ends.
        /// </summary>
        private bool mCloseRequested;

        public frmDiagnosis()
        {
            // Must come before InitializeComponent, whose ComponentResourceManager copies
            // Utils.culture in its constructor.
            SetCulture();
            InitializeComponent();
            this.MinimumSize = new Size(527 ,376);
        }

        private void InitForm()
        {
            lvInfomation.Items.Clear();
            InitLableStatus();
            lblDiagnosisInfo.Text = "";
            btnDiagnose.Enabled = false;
            btnReport.Enabled = false;

            progressBar.Value = 0;
        }
        
        /// <summary>
        /// Get language from the registry
        /// </summary>
        private void SetCulture()
        {
            // Each product reads a Language value from its own registry key, with "en-us" as the
            // default. For EMA, or a name not listed, Utils.culture keeps whatever value it
            // already had.
            if (Settings.Default.Product == "ECM")
                Utils.culture = Utils.GetRegVal(Registry.CurrentUser, @"Software\ZenmeNex\ELMCombinePro\", "Language", "en-us");
            else if (Settings.Default.Product == "EEM")
                Utils.culture = Utils.GetRegVal(Registry.CurrentUser, @"Software\ZenmeNex\ELMExportPro\", "Language", "en-us");
            else if (Settings.Default.Product == "ELM")
                Utils.culture = Utils.GetRegVal(Registry.CurrentUser, @"Software\ZenmeNex\EasyLinkMail\", "Language", "en-us");
            else if (Settings.Default.Product == "EMA")
            { }
            else if (Settings.Default.Product == "ELMPro")
                Utils.culture = Utils.GetRegVal(Registry.CurrentUser, @"Software\ZenmeNex\EasyLinkMail Pro\", "Language", "en-us");
            else if (Settings.Default.Product == "EMT")
                Utils.culture = Utils.GetRegVal(Registry.CurrentUser, @"Software\ZenmeNex\EasyMailTrimmer\", "Language", "en-us");
        }

        /// <summary>
        /// 开始诊断
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDiagnose_Click(object sender, EventArgs e)
        {

            try
            {
                //** 初始化界面
                InitForm();
                // Set before the run so that Cancel or closing, processed by the handlers'
                // DoEvents calls, is deferred instead of disposing the form mid-run.
                mDiagnosing = true;
                
                //**** 实例化诊断类
                EasyMail em = null;
                // For EMA or any unlisted product em stays null, so the first event subscription
                // throws and the catch block shows the message.
                if (Settings.Default.Product == "ECM")
                    em = new ECM();
                else if (Settings.Default.Product == "EEM")
                    em = new EEM();
                else if (Settings.Default.Product == "ELM")
                    em = new ELM();
                else if (Settings.Default.Product == "EMA")
                { }
                else if (Settings.Default.Product == "ELMPro")
                    em = new ELMPro();
                else if (Settings.Default.Product == "EMT")
                    em = new EMT();
                
                //** 声明事件
                em.DiagnosisStartEventHandler += new EventHandler<DiagnosisStartEventArgs>(em_DiagnosisStartEventHandler);
                em.DiagnosisProgressEventHandler += new EventHandler<DiagnosisProgressEventArgs>(em_DiagnosisProgressEventHandler);
                em.DiagnosisCompletedEventHandler += new EventHandler<DiagnosisCompletedEventArgs>(em_DiagnosisCompletedEventHandler);
                
                //** 开始诊断
                if (em.Diagnosis())
                    lblDiagnosisInfo.Text = Utils.GetMessage("Message_0001");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Utils.GetMessage("Message_0002"), MessageBoxButtons.OK ,MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after success or failure alike, re-enabling the buttons and performing any
                // close requested during the run.
                btnDiagnose.Enabled = true;
                btnReport.Enabled = true;
                mDiagnosing = false;
                if (mCloseRequested)
                    this.Dispose();
            }
        }

        void em_DiagnosisCompletedEventHandler(object sender, DiagnosisCompletedEventArgs e)
        {
            // Lets pending window messages run, which repaints the form and can set
            // mCloseRequested.
            System.Windows.Forms.Application.DoEvents();
            if (e.Successful)
            {
                ListViewItem item = lvInfomation.Items.Add(Utils.GetMessage("Message_0004"));
                // e.GroupIndex selects one of the five groups loaded from resources; an index of 5
                // or more would fail here.
                item.Group = lvInfomation.Groups[e.GroupIndex];
            }
            // The bar is filled even when the group failed, since it shows the end of a step group
            // rather than its success.
            progressBar.Value = progressBar.Maximum;
            SetLableStatus(e.Successful, e.GroupIndex);
        }

        void InitLableStatus()
        {
            // Index 2 is the neutral icon; SetLableStatus later switches each label to 0 for
            // success or 1 for failure.
            lblProgress.ImageIndex = 2;
            lblAddin.ImageIndex = 2;
            lblEnviroment.ImageIndex = 2;
            lblFiles.ImageIndex = 2;
            lblCheckOutlook.ImageIndex = 2;
        }

        void SetLableStatus(bool status , int index)
        {
            // Group index to label: 0 lblProgress, 1 lblAddin, 2 lblEnviroment, 3 lblFiles, and
            // any other value lblCheckOutlook.
            if (index == 0)
                lblProgress.ImageIndex = status ? 0 : 1;
            else if (index == 1)
                lblAddin.ImageIndex = status ? 0 : 1;
            else if (index == 2)
                lblEnviroment.ImageIndex = status ? 0 : 1;
            else if (index == 3)
                lblFiles.ImageIndex = status ? 0 : 1;
            else
                lblCheckOutlook.ImageIndex = status ? 0 : 1;
        }

        void em_DiagnosisProgressEventHandler(object sender, DiagnosisProgressEventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            lvInfomation.BeginUpdate();
            // Empty information advances the bar without adding a list line, which is how checks
            // that pass report progress.
            if (e.Information.Length > 0)
            {
                ListViewItem item = lvInfomation.Items.Add(e.Information);
                item.Group = lvInfomation.Groups[e.GroupIndex];
            }
            // Values above Maximum are clamped; for example, step 30 with a maximum of 25 shows
            // 25.
            if (e.Value <= progressBar.Maximum)
                progressBar.Value = e.Value;
            else
                progressBar.Value = progressBar.Maximum;
            lvInfomation.EndUpdate();
        }

        void em_DiagnosisStartEventHandler(object sender, DiagnosisStartEventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            lblDiagnosisInfo.Text = e.Information;
            // Maximum is set before Value is reset, so each start event restarts the bar at 0 of
            // the new range.
            progressBar.Maximum = e.Max;
            progressBar.Minimum = 0;
            progressBar.Value = 0;
        }

        private void lvInfomation_Resize(object sender, EventArgs e)
        {
            // Keeps the single column 30 pixels narrower than the list.
            lvInfomation.Columns[0].Width = lvInfomation.Width - 30;
        }

        private void frmDiagnosis_Resize(object sender, EventArgs e)
        {
            if(this.Width < 521)
                this.Width = 512;
            if (this.Height < 348)
                this.Height = 348;
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // During a run, closing is only recorded; the form is disposed by the diagnose
            // handler's finally block.
            if (mDiagnosing)
                mCloseRequested = true;
            else
                this.Dispose();
        }

        private void frmDiagnosis_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mDiagnosing)
            {
                mCloseRequested = true;
                // Cancels this close and leaves the actual disposal to btnDiagnose_Click once the
                // run ends.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Send diagnosis reset via outlook
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReport_Click(object sender, EventArgs e)
        {
                Microsoft.Office.Interop.Outlook.Application objOut = null;
                Microsoft.Office.Interop.Outlook.MailItem Mail ;

                //Attempt to establish a handle to an 
                //already running Outlook process
                try
                {
                    // Creating the Outlook Application object is where a missing or unreachable
                    // Outlook throws, leaving objOut null.
                    objOut = new Microsoft.Office.Interop.Outlook.Application();
                    if (objOut != null)
                    {
                        //create mail item in HTML
                        Mail = objOut.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;
                        if (Mail != null)
                        {
                            Mail.Subject = "Error report";
                            
                            Mail.To = "techsupport@vendor.example";
                            Mail.CC = "contact@partner.example";

                            Mail.HTMLBody = GetHtmlBody();
                            Mail.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                            // Display(false) shows the draft without blocking, and activating its
                            // inspector brings that window forward.
                            Mail.Display(false);
                            Mail.GetInspector.Activate();
                        }
                    }
                }
                catch (Exception Ex)
                {
                    // Outlook could not be reached, or the draft could not be made or shown.
                    if (objOut == null)
                        MessageBox.Show(Utils.GetMessage("Message_0005"), Utils.GetMessage("Message_0002"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show(Ex.Message, Utils.GetMessage("Message_0002"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            finally
            {
                    // Only the reference is dropped; the Outlook process and the draft stay open.
                    objOut = null ;
            }
        }

        private string GetHtmlBody()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Diagnosis Results:<br> ");
            // Groups are written in list order as a header line followed by their items, each
            // indented by three non-breaking spaces; a group with no items yields only its header.
            // For example, a group "Files" holding "a.dll missing" adds "Files<br> &nbsp&nbsp&nbsp
            // a.dll missing <br> ".
            foreach (ListViewGroup lvg in lvInfomation.Groups)
            {
                sb.Append(lvg.Header + "<br> ");
                foreach (ListViewItem item in lvg.Items)
                {
                    sb.Append(" &nbsp&nbsp&nbsp " + item.Text + " <br> ");
                }
            }

            return sb.ToString();
        }

        private void frmDiagnosis_Load(object sender, EventArgs e)
        {

        }

    }
}
