/*
 * Builds the statement window in code: a read-only, vertically scrolling text box fills the form
 * above a close button docked at its bottom. Every text comes from the library's message resource
 * by id.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenmeNex.EasyLinkMail.Active {
    /// <summary>
    /// The privacy statement opened from the registration step.
    /// </summary>
    public class frmStatement : Form {
        public frmStatement() {
            TextBox txtStatement = new TextBox();
            txtStatement.Multiline = true;
            txtStatement.ReadOnly = true;
            txtStatement.ScrollBars = ScrollBars.Vertical;
            txtStatement.Dock = DockStyle.Fill;
            txtStatement.Text = Utils.GetMessage("60101");
            Button btnClose = new Button();
            btnClose.Text = Utils.GetMessage("60102");
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.Cancel;
            // The last control added is docked first, so the button claims the bottom strip and
            // the text box fills what is left.
            this.Controls.Add(txtStatement);
            this.Controls.Add(btnClose);
            this.CancelButton = btnClose;
            this.Text = Utils.GetMessage("60100");
            this.ClientSize = new Size(420, 300);
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
        }
    }
}
