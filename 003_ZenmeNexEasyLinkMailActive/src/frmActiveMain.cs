/*
 * Runs a four-step product activation wizard: serial entry, a yes/no registration choice, an
 * optional contact form, and a final page. The field mStemp holds the current step; btnNext_Click
 * first checks and acts on that step, then advances it and shows the matching Step panel. Serials
 * are checked and activated through the web Service, which is sent the serial, every adapter's MAC
 * address, the product DLL's major version and the edition. A local code built by GenActiveInfo is
 * written under the current user's registry key, and CheckIsActive rebuilds that code and compares
 * it with the stored one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenmeNex.EasyLinkMail.Active.ActiveService;
using System.Management;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace ZenmeNex.EasyLinkMail.Active {
    public partial class frmActiveMain : Form {

        /// <summary>
        /// Path read by GetVersion through AssemblyName.GetAssemblyName; if no file exists there
        /// the version stays 0.
        /// </summary>
        string mstrProductDLL;
        /// <summary>
        /// Edition sent to the service and mixed into the local code; only the value "ERL" makes
        /// SetGoogleAppURL ask the service for a URL.
        /// </summary>
        string mstrProductEdition;
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds the stored code, the URL and both delay flags.
        /// </summary>
        string mstrActiveRegKey;

        private const string REG_ITEM_REGCODE = "Code";
        private const string REG_ITEM_GOOGLE_APP_URL = "GoogleAppURL";
        /// <summary>
        /// Delay flags are read with a default of "0", so a missing value counts as unused, and
        /// they are set to "1" once the matching delay serial has been entered.
        /// </summary>
        private const string REG_ITEM_EXPIREDDATEDELAY1 = "ExpiredDateDelay1";
        private const string REG_ITEM_EXPIREDDATEDELAY2 = "ExpiredDateDelay2";

        /// <summary>
        /// Cached major version; 0 means not read yet or DLL missing, so GetVersion tries again on
        /// every call while it is 0.
        /// </summary>
        int version;

        public frmActiveMain(string ProductDLL, string ProductEdition, string ActiveRegKey) {
            
            InitializeComponent();

            // Escape closes the dialog through CancelFormButton with a Cancel result.
            this.CancelButton = this.CancelFormButton;
            this.CancelFormButton.DialogResult = DialogResult.Cancel;

            this.mstrProductDLL = ProductDLL;
            this.mstrProductEdition = ProductEdition;
            this.mstrActiveRegKey = ActiveRegKey;
        }

        /// <summary>
        /// Leaves the product DLL, edition and registry key fields null, so GetVersion finds no
        /// file and returns 0.
        /// </summary>
        public frmActiveMain() {

            InitializeComponent();

            this.CancelButton = this.CancelFormButton;
            this.CancelFormButton.DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// When the stored code already matches, shows a message and closes instead of opening the
        /// modal wizard; call this rather than ShowDialog to get that check.
        /// </summary>
        public void ShowActivation() {

            if (CheckIsActive()) {
                MessageBox.Show(Utils.GetMessage("60096"), Utils.GetMessage("60097"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            } else {
                this.ShowDialog();
            }
        }

        private void frmActiveMain_Load(object sender, EventArgs e) {
            try {

                // Resource texts use "##" for a line break and "$$" for an eight-space indent,
                // expanded here once at load.
                this.Label1.Text = this.Label1.Text.Replace("##", "\r\n");
                this.Label14.Text = this.Label14.Text.Replace("##", "\r\n").Replace("$$", "        ");

                // Skip is only shown on step 3, and Next stays disabled until all five serial
                // boxes hold five characters each.
                this.btnSkip.Visible = false;
                this.btnNext.Enabled = false;
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// mStemp runs from 1 to 4; serialNo is the 25-character serial joined at step 1 and reused
        /// by SetActive and SubmitForm; isCopy tells TextChanged that a paste is filling the boxes.
        /// </summary>
        int mStemp = 1;
        string serialNo = "";
        bool isCopy = false;

        private void txtSerialNo_TextChanged(object sender, EventArgs e) {
            try {

                // While isCopy is set the event does nothing; the finally clears isCopy on every
                // exit, this early return included.
                if (this.isCopy) return;

                TextBox txt = sender as TextBox;

                // Any box shorter than five characters disables Next, so cutting a full box back
                // to four locks it again.
                if (txt.Text.Length < 5) {
                    btnNext.Enabled = false;
                    return;
                }

                // With all five boxes full, Next is enabled and focused so Enter, the form's
                // AcceptButton, moves on; otherwise focus jumps from the box just filled to the
                // next one, e.g. filling box 2 while box 3 is short moves focus to box 3.
                if (   this.txtSerialNo1.Text.Length == 5
                    && this.txtSerialNo2.Text.Length == 5
                    && this.txtSerialNo3.Text.Length == 5
                    && this.txtSerialNo4.Text.Length == 5
                    && this.txtSerialNo5.Text.Length == 5) {

                    this.btnNext.Enabled = true;
                    this.btnNext.Focus();
                } else {
                    // Box 5 has no next box, so filling it while an earlier box is short leaves
                    // focus where it is.
                    if (txt != null) {
                        if (txt == this.txtSerialNo1) {
                            this.txtSerialNo2.Focus();
                        } else if (txt == this.txtSerialNo2) {
                            this.txtSerialNo3.Focus();
                        } else if (txt == this.txtSerialNo3) {
                            this.txtSerialNo4.Focus();
                        } else if (txt == this.txtSerialNo4) {
                            this.txtSerialNo5.Focus();
                        }
                    }
                }
            } catch (Exception ex) {
                Utils.ShowError(ex);
            } finally {
                this.isCopy = false;
            }
        }

        /// <summary>
        /// Wired to DoubleClick, so a double-click selects the whole group and lets the user type
        /// over it.
        /// </summary>
        private void txtSerialNo_Click(object sender, EventArgs e) {
            try {
                TextBox txt = sender as TextBox;
                txt.SelectAll();
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Joins the MacAddress of each Win32_NetworkAdapterConfiguration instance with "|"; an
        /// adapter whose value is null throws on ToString and is skipped by the catch, and with no
        /// adapters the result is empty.
        /// </summary>
        private string GetAllMacAddress() {  // Win32_NetworkAdapterConfiguration
            ManagementClass manClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection manObjColle = manClass.GetInstances();
            string macAddress = "";
            foreach (ManagementObject manObj in manObjColle) {
                try {
                        if (macAddress == "") {
                            macAddress = manObj["MacAddress"].ToString();
                        } else {
                            macAddress += "|" + manObj["MacAddress"].ToString();
                        }
                } catch {
                    continue;
                }
            }
            return macAddress;
        }

        /// <summary>
        /// Returns the MAC of the first adapter whose IPEnabled reads "True", or empty; this single
        /// value, not the joined list, goes into the local code, so that code depends on which
        /// adapter is listed first.
        /// </summary>
        private string GetMacAddress() {  // Win32_NetworkAdapterConfiguration
           ManagementClass manClass = new ManagementClass("Win32_NetworkAdapterConfiguration");  
           ManagementObjectCollection manObjColle = manClass.GetInstances();  
           foreach(ManagementObject manObj in manObjColle)  
            {  
                if(manObj["IPEnabled"].ToString()=="True") {  
                    return manObj["MacAddress"].ToString(); 
                }  
            }  
            return "";  
        }


        /// <summary>
        /// Get the version of the product.
        /// </summary>
        /// <returns></returns>
        private int GetVersion() {
            if (this.version == 0) {
                string dllPath = mstrProductDLL;
                if (File.Exists(dllPath)) {
                    AssemblyName assemblyName = AssemblyName.GetAssemblyName(dllPath);
                    if (assemblyName != null) {
                      this.version = assemblyName.Version.Major;
                    }
                }
            }
            return this.version;
        }

        /// <summary>
        /// Get the product edition.
        /// </summary>
        /// <returns></returns>
        private string GetEdition() {
            string edition = mstrProductEdition;
            return edition;
        }

        /// <summary>
        /// Returns true only when step 1 may advance: the master serial passes with no service
        /// call; the two delay serials show a message, close the form and return false; every other
        /// serial is checked by the service.
        /// </summary>
        private bool CheckStep1(string serialNo) {
            try {
                if (serialNo == "MASTERSERIALPLACEHOLDER01") return true;
                string activeRegKey = mstrActiveRegKey;
                if (serialNo == "DELAYSERIALPLACEHOLDER001") {
                    // Each delay serial takes effect once per user: the first use writes "1" and
                    // shows message 60072 with 30 (60 for the second serial) put in place of
                    // "{0}", and later uses show 60071.
                    if (Utils.GetStrRegVal(Registry.CurrentUser, activeRegKey, REG_ITEM_EXPIREDDATEDELAY1, "0") == "0") {
                        Utils.SetRegVal(Microsoft.Win32.Registry.CurrentUser, activeRegKey, REG_ITEM_EXPIREDDATEDELAY1, "1");
                        MessageBox.Show(Utils.GetMessage("60072").Replace("{0}", "30"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else {
                        MessageBox.Show(Utils.GetMessage("60071"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    this.Close(); // Not Dispose: under Mono that leaves the disabled windows disabled.
                    return false;
                }
                if (serialNo == "DELAYSERIALPLACEHOLDER002") {
                    if (Utils.GetStrRegVal(Registry.CurrentUser, activeRegKey, REG_ITEM_EXPIREDDATEDELAY2, "0") == "0") {
                        Utils.SetRegVal(Registry.CurrentUser, activeRegKey, REG_ITEM_EXPIREDDATEDELAY2, "1");
                        MessageBox.Show(Utils.GetMessage("60072").Replace("{0}", "60"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else {
                        MessageBox.Show(Utils.GetMessage("60071"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    this.Close(); // Not Dispose: under Mono that leaves the disabled windows disabled.
                    return false;
                }

                Service service = new Service();
                // Result 3 accepts the serial; 1, 2 and 4 each show their own warning; any other
                // value returns false with no message.
                int result = service.CheckSerialNo(serialNo, GetAllMacAddress(), GetVersion(), GetEdition());

                if (result == 3) {
                    return true;
                } else if (result == 1) {
                    MessageBox.Show(Utils.GetMessage("60073"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else if (result == 2) {
                    MessageBox.Show(Utils.GetMessage("60074"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else if (result == 4) {
                    MessageBox.Show(Utils.GetMessage("60098"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            } catch {
                throw;
            }
        }

        /// <summary>
        /// check whether the user want to be registered.
        /// </summary>
        /// <returns></returns>
        private bool CheckRegistration() {
            try {
                // Yes is the designer's default choice, so registration is offered unless the user
                // picks No.
                if (this.radioButtonYes.Checked) {
                    return true;
                } else  {
                    return false;
                }
            } catch {
                throw;
            }
        }

        /// <summary>
        /// check whether the user have filled out the form correctly.
        /// </summary>
        /// <returns></returns>
        private bool CheckForm() {
            // Checks first name, last name, email present, then email pattern, and stops at the
            // first failure with a message and focus on that box; organization, telephone and URL
            // are optional.
            try {
                if (this.txtFirstName.Text.Trim().Equals(string.Empty)) {
                    MessageBox.Show(Utils.GetMessage("60075"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtFirstName.Focus();
                    return false;
                }

                if (this.txtLastName.Text.Trim().Equals(string.Empty)) {
                    MessageBox.Show(Utils.GetMessage("60076"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtLastName.Focus();
                    return false;
                }

                if (this.txtEmail.Text.Trim().Equals(string.Empty)) {
                    MessageBox.Show(Utils.GetMessage("60079"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtEmail.Focus();
                    return false;
                }

                if (!Regex.IsMatch(this.txtEmail.Text.Trim(), @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$")) {
                    MessageBox.Show(Utils.GetMessage("60080"), Utils.GetMessage("60036"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.txtEmail.Focus();
                    return false;
                }

                return true;
            } catch {
                throw;
            }
        }

        /// <summary>
        ///  Submit all.
        /// </summary>
        /// <returns></returns>
        private bool SubmitForm() {
            // Sends the trimmed fields to Service.Registration with empty strings in the other
            // positions, plus the same MAC list, version and edition as the serial check; its bool
            // decides whether the wizard leaves step 3.
            try {
                string firstName = txtFirstName.Text.Trim();
                string lastName = txtLastName.Text.Trim();
                string organization = txtOrganization.Text.Trim();
                string telephone = txtTelelphone.Text.Trim();
                string email = txtEmail.Text.Trim();
                string url = txtUrl.Text.Trim();

                Service service = new Service();
                return service.Registration(serialNo, firstName, lastName, organization,
                    "", "", telephone, email, url, "", "", "", "", "", GetAllMacAddress(), GetVersion(), GetEdition());
            } catch {
                throw;
            }
        }

        /// <summary>
        /// Any return inside the first switch leaves the step unchanged; otherwise mStemp advances
        /// and the second switch shows the panel for the new step.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            try {
                switch (mStemp) {
                    case 1:
                        serialNo = this.txtSerialNo1.Text + this.txtSerialNo2.Text + this.txtSerialNo3.Text + this.txtSerialNo4.Text + this.txtSerialNo5.Text;
                        if (!CheckStep1(serialNo)) return;
                        if (!SetGoogleAppURL()) return;
                        break;

                    // Choosing No activates at once and adds an extra step, so with the increment
                    // below step 2 jumps to 4 and skips the form; choosing Yes goes to 3 and
                    // activation waits for the form.
                    case 2:
                        if (!CheckRegistration()) {
                            SetActive();
                            mStemp++;
                        }
                        break;

                    case 3:
                        if (!CheckForm()) return;

                        // Activation and the registry code happen before SubmitForm, so if
                        // SubmitForm returns false the wizard stays on step 3 with the code
                        // already stored.
                        SetActive();

                        if (!SubmitForm()) return;

                        break;

                    case 4:
                        // On the last page Next closes the form; mStemp still rises to 5 below,
                        // which matches no case.
                        this.Close();
                        break;
                }

                // The master serial on step 1 jumps straight to step 4 and writes the local code
                // through SetActiveReg without calling the service's ActiveSerialNo.
                if (this.txtSerialNo1.Text + this.txtSerialNo2.Text + this.txtSerialNo3.Text + this.txtSerialNo4.Text + this.txtSerialNo5.Text == "MASTERSERIALPLACEHOLDER01" && mStemp == 1) {
                    mStemp = 4;
                    SetActiveReg();
                } else {
                    mStemp += 1; // Form step is "mStemp"
                }


                switch (mStemp) {
                    case 1:
                        Step1.Visible = true;
                        Step2.Visible = false;
                        Step3.Visible = false;
                        Step4.Visible = false;
                        break;

                    case 2:
                        Step1.Visible = false;
                        Step2.Visible = true;
                        Step3.Visible = false;
                        Step4.Visible = false;
                        break;
                    case 3:
                        Step1.Visible = false;
                        Step2.Visible = false;
                        Step3.Visible = true;
                        Step4.Visible = false;
                        // Skip becomes visible only here, letting the user activate without
                        // filling in the form.
                        btnSkip.Visible = true;

                        this.txtFirstName.Focus();
                        break;

                    case 4:
                        Step1.Visible = false;
                        Step2.Visible = false;
                        Step3.Visible = false;
                        Step4.Visible = true;
                        this.btnSkip.Visible = false;
                        // On the final page Next takes Cancel's place with the text of message
                        // 60011, and Cancel is hidden.
                        this.btnNext.Text = Utils.GetMessage("60011");
                        this.btnNext.Left = this.CancelFormButton.Left;
                        this.CancelFormButton.Visible = false;
                        break;
                }

            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Writes GenActiveInfo's result under REG_ITEM_REGCODE, the value CheckIsActive later
        /// compares against.
        /// </summary>
        private void SetActiveReg() {
            string activeRegKey = mstrActiveRegKey;
            string regCode = GenActiveInfo();
            Utils.SetRegVal(Registry.CurrentUser, activeRegKey, REG_ITEM_REGCODE, regCode);
        }

        /// <summary>
        /// Only for edition "ERL", fetches a URL for the serial and stores it only when non-empty;
        /// it returns true on every path shown.
        /// </summary>
        private bool SetGoogleAppURL() {
            if (mstrProductEdition != "ERL") return true;

            Service service = new Service();
            string url = service.GetERMGoogleAppURL(serialNo);

            if (url.Length > 0) {
                string activeRegKey = mstrActiveRegKey;
                Utils.SetRegVal(Registry.CurrentUser, activeRegKey, REG_ITEM_GOOGLE_APP_URL, url);
            }

            return true;
        }

        /// <summary>
        /// A missing value reads as an empty string, and any change to the edition, major version
        /// or first IP-enabled MAC gives a different code, so the product then counts as not
        /// active.
        /// </summary>
        internal bool CheckIsActive() {
            string activeRegKey = mstrActiveRegKey;

            string regCode = Utils.GetStrRegVal(Registry.CurrentUser, activeRegKey, REG_ITEM_REGCODE, "");

            string genCode = this.GenActiveInfo();
            return genCode == regCode;
        }

        private string GenActiveInfo() {
            string edition;
            edition = GetEdition();
            int version = GetVersion();
            string macAddress = GetMacAddress();
            // Example: edition "ERL", version 3 and MAC "AA:BB:CC:DD:EE:FF" give
            // "ERLV3MAA:BB:CC:DD:EE:FF", which Utils.GetMD5 then turns into the code.
            string str = edition + "V" + version + "M" + macAddress;
            string activeCode = Utils.GetMD5(str);
            return activeCode;
        }

        private void frmActiveMain_Shown(object sender, EventArgs e) {
            try {
                // Focus is set on Shown, after the form is visible, so the cursor starts in the
                // first serial box.
                this.txtSerialNo1.Focus();
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// The service call comes first, so if it throws no registry code is written and the
        /// caller's catch reports the error.
        /// </summary>
        private void SetActive() {

            Service service = new Service();
            service.ActiveSerialNo(serialNo, GetAllMacAddress(), GetVersion(), GetEdition());

            SetActiveReg();

        }

        /// <summary>
        /// Activates without registration and builds the same final-page layout as the step 4 case
        /// in btnNext_Click; keep the two blocks matching.
        /// </summary>
        private void btnSkip_Click(object sender, EventArgs e) {
            try {
                SetActive();

                mStemp = 4;
                Step1.Visible = false;
                Step2.Visible = false;
                Step3.Visible = false;
                Step4.Visible = true;
                this.btnSkip.Visible = false;
                this.btnNext.Text = Utils.GetMessage("60011");
                this.btnNext.Left = this.CancelFormButton.Left;
                this.CancelFormButton.Visible = false;
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        private void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Opens frmStatement as a modal dialog over the wizard.
            frmStatement frm = new frmStatement();
            frm.ShowDialog();
        }

        private void CancelFormButton_Click(object sender, EventArgs e) {
            try {
                this.Close();
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        private void txtSerialNo_KeyDown(object sender, KeyEventArgs e) {
            try {

                // Ctrl+V with clipboard text of exactly 25 characters after trimming and removing
                // hyphens fills all five boxes in chunks of five, e.g.
                // "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY"; any other clipboard text skips this branch.
                if (e.Control && e.KeyCode == Keys.V && Clipboard.GetText().Trim().Replace("-", "").Length == 25) {
                    //Ctrl + V
                    this.isCopy = true;

                    string serialNo = Clipboard.GetText().Trim().Replace("-", "");

                    this.txtSerialNo1.Text = serialNo.Substring(0, 5);
                    serialNo = serialNo.Remove(0, 5);

                    this.txtSerialNo2.Text = serialNo.Substring(0, 5);
                    serialNo = serialNo.Remove(0, 5);

                    this.txtSerialNo3.Text = serialNo.Substring(0, 5);
                    serialNo = serialNo.Remove(0, 5);

                    this.txtSerialNo4.Text = serialNo.Substring(0, 5);
                    serialNo = serialNo.Remove(0, 5);

                    this.txtSerialNo5.Text = serialNo.Substring(0, 5);

                    this.isCopy = false;
                }

                // A plain Backspace in an empty box moves focus back one box; box 1 has no box
                // before it.
                if (!e.Control && !e.Alt && !e.Shift && e.KeyCode == Keys.Back) {
                    //Back space
                    TextBox tb = sender as TextBox;

                    if (tb.Text == "") {
                        if (tb == this.txtSerialNo2) {
                            this.txtSerialNo1.Focus();
                        } else if (tb == this.txtSerialNo3) {
                            this.txtSerialNo2.Focus();
                        } else if (tb == this.txtSerialNo4) {
                            this.txtSerialNo3.Focus();
                        } else if (tb == this.txtSerialNo5) {
                            this.txtSerialNo4.Focus();
                        }
                    }
                }
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }
    }
}
