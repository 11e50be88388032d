/*
 * Builds the options dialog entirely in code and fills each control from the current values that
 * PublicClass reports: the language, the combined email mode and the add-in's status. Nothing is
 * saved until OK is clicked. btnOK_Click then writes the language and the mode through
 * PublicClass.SetOption, and writes the load behavior to the add-in's key under HKEY_CURRENT_USER.
 * Cancel and Escape close the form without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELMCombinePro;
using Microsoft.Win32;

namespace ELMCombineProOLAddin
{
    /// <summary>
    /// The add-in's options: language, combined email mode, and whether the add-in is enabled (its
    /// LoadBehavior: 3 on, 2 off).
    /// </summary>
    public class frmOptions : Form
    {
        /// <summary>
        /// The language combo lists these names in this order, so a selected index maps straight
        /// back to its culture name when saving.
        /// </summary>
        private static readonly string[] languages = { "en-US", "zh-CN" };
        private readonly ComboBox cboLanguage = new ComboBox();
        private readonly ComboBox cboCombineMode = new ComboBox();
        private readonly CheckBox chkEnabled = new CheckBox();

        public frmOptions()
        {
            this.Text = Utils.GetMessage("optionTitle");
            this.ClientSize = new Size(320, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            AddLabel("optionLanguage", 16);
            cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cboLanguage.SetBounds(140, 13, 160, 21);
            foreach (string language in languages) cboLanguage.Items.Add(language);
            // FindIndex gives -1 when the current language is not listed, say "fr-FR", and
            // Math.Max turns that into 0, so English is selected.
            cboLanguage.SelectedIndex = Math.Max(0, Array.FindIndex(languages, l => string.Equals(l, PublicClass.GetCurrentCultureLanguage(), StringComparison.OrdinalIgnoreCase)));

            AddLabel("optionCombineMode", 46);
            cboCombineMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCombineMode.SetBounds(140, 43, 160, 21);
            cboCombineMode.Items.Add(Utils.GetMessage("optionFull"));
            cboCombineMode.Items.Add(Utils.GetMessage("optionCondense"));
            // The mode's enum value serves as the list index, and btnOK_Click casts the index back
            // to the enum. The two items must therefore stay in the order of the enum's numeric
            // values.
            cboCombineMode.SelectedIndex = (int)PublicClass.GetCombineMode();

            chkEnabled.Text = Utils.GetMessage("optionEnabled");
            chkEnabled.SetBounds(16, 76, 280, 20);
            chkEnabled.Checked = PublicClass.GetAddinStatus();

            Button btnOK = new Button { Text = Utils.GetMessage("OK"), DialogResult = DialogResult.OK };
            btnOK.SetBounds(144, 112, 75, 25);
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = Utils.GetMessage("Cancel"), DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(225, 112, 75, 25);
            this.Controls.AddRange(new Control[] { cboLanguage, cboCombineMode, chkEnabled, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        private void AddLabel(string key, int top)
        {
            Label label = new Label { Text = Utils.GetMessage(key), AutoSize = true };
            label.Location = new Point(16, top);
            this.Controls.Add(label);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                PublicClass.SetOption("Language", languages[cboLanguage.SelectedIndex]);
                PublicClass.SetOption("CombineMode", ((Enums.ViewCombineMode)cboCombineMode.SelectedIndex).ToString());
                // CreateSubKey opens the key for writing and creates it first when it is missing.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PublicClass.AddinKey))
                {
                    key.SetValue("LoadBehavior", chkEnabled.Checked ? 3 : 2);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown instead of thrown, and any setting written before the failure
                // stays written.
                Utils.ShowError(ex);
            }
        }
    }
}
