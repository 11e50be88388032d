// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): this machine has no Office and no COM.
// It keeps the names of the Outlook object model that the project calls and does Outlook's part in
// plain Windows Forms: a mail item is shown in an inspector window.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook {
    public enum OlItemType {
        olMailItem = 0
    }

    public enum OlBodyFormat {
        olFormatUnspecified = 0,
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3
    }

    public class Application {
        public object CreateItem(OlItemType itemType) {
            return new MailItem(this);
        }
    }

    public class MailItem {
        private readonly Application application;
        private Inspector inspector;

        internal MailItem(Application application) {
            this.application = application;
        }

        public string Subject { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public OlBodyFormat BodyFormat { get; set; }

        /// <summary>The window that shows this item, made on first use.</summary>
        public Inspector GetInspector {
            get {
                if (inspector == null || inspector.Closed) inspector = new Inspector(this);
                return inspector;
            }
        }

        public void Display(object modal) {
            Form window = GetInspector.Window;
            if (modal is bool && (bool)modal) window.ShowDialog(); else window.Show();
        }

        /// <summary>The body as a reader sees it: the HTML body's text when there is one.</summary>
        internal string ShownBody() {
            if (string.IsNullOrEmpty(HTMLBody)) return Body ?? "";
            string text = Regex.Replace(HTMLBody, @"<br\s*/?>|</p>|</div>|</tr>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = Regex.Replace(text, "&nbsp;?", " ");
            return System.Net.WebUtility.HtmlDecode(text);
        }
    }

    /// <summary>
    /// The window of one item.
    /// </summary>
    public class Inspector {
        private readonly MailItem item;
        internal readonly Form Window;
        internal bool Closed;

        internal Inspector(MailItem item) {
            this.item = item;
            Window = new Form { Text = item.Subject, ClientSize = new Size(560, 420) };
            TextBox body = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = item.ShownBody() };
            Label header = new Label { Dock = DockStyle.Top, Height = 54, Padding = new Padding(4),
                Text = "To: " + item.To + "\r\nCC: " + item.CC + "\r\nSubject: " + item.Subject };
            Window.Controls.Add(body);
            Window.Controls.Add(header);
            Window.FormClosed += delegate { Closed = true; };
        }

        public object CurrentItem {
            get { return item; }
        }

        public void Activate() {
            Window.Activate();
        }
    }
}
