// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): this machine has no Office and no COM.
// It keeps the names of the Outlook object model that the project calls and does Outlook's part in
// plain Windows Forms, over a mailbox on disk: each subfolder of the mailbox folder is a mail folder,
// each mail a text file of header lines (From, To, Subject, Date), a blank line, then the body.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook {
    public enum OlItemType {
        olMailItem = 0
    }

    public enum OlBodyFormat {
        olFormatHTML = 2
    }

    public delegate void ExplorerEvents_10_CloseEventHandler();
    public delegate void InspectorEvents_10_CloseEventHandler();
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public interface ExplorerEvents_10_Event {
        event ExplorerEvents_10_CloseEventHandler Close;
    }

    public interface InspectorEvents_10_Event {
        event InspectorEvents_10_CloseEventHandler Close;
    }

    public class Application {
        /// <summary>The Outlook that runs, which a new Application and Redemption join.</summary>
        internal static Application Running;

        internal readonly string Mailbox;
        private readonly Dictionary<string, MailItem> loaded = new Dictionary<string, MailItem>();
        private readonly List<object> addIns = new List<object>();
        private readonly Inspectors inspectors = new Inspectors();
        private ExplorerClass explorer;

        public Application() : this(Running == null ? null : Running.Mailbox) {
        }

        internal Application(string mailbox) {
            Mailbox = mailbox;
            Session = new NameSpace(this);
        }

        /// <summary>The running Outlook when this one joined it, else this one.</summary>
        private Application Owner {
            get { return Running ?? this; }
        }

        /// <summary>The loaded add-ins, asked for the ribbon of each mail window.</summary>
        internal List<object> AddIns {
            get { return Owner.addIns; }
        }

        public NameSpace Session { get; private set; }

        public Inspectors Inspectors {
            get { return Owner.inspectors; }
        }

        public ExplorerClass ActiveExplorer() {
            Application owner = Owner;
            if (owner.explorer == null && owner.Mailbox != null) owner.explorer = new ExplorerClass(owner);
            return owner.explorer;
        }

        /// <summary>
        /// itemType is ignored: every call gives a new, unsaved mail item, whereas Outlook creates
        /// an item of the type asked for.
        /// </summary>
        public object CreateItem(OlItemType itemType) {
            return new MailItem(this, null);
        }

        /// <summary>One item a file, so that a mail found twice is the same object.</summary>
        internal MailItem Load(string file) {
            MailItem item;
            if (!Owner.loaded.TryGetValue(file, out item)) {
                item = new MailItem(this, file);
                Owner.loaded[file] = item;
            }
            return item;
        }

        internal void Saved(MailItem item) {
            Owner.loaded[item.EntryID] = item;
        }
    }

    public class NameSpace {
        private readonly Application application;

        internal NameSpace(Application application) {
            this.application = application;
        }

        /// <summary>
        /// StoreID is ignored, and EntryID is the mail's file path. An ID with no file behind it
        /// throws from the file read rather than with Outlook's COM error.
        /// </summary>
        public object GetItemFromID(string EntryID, object StoreID) {
            return application.Load(EntryID);
        }
    }

    /// <summary>A folder of the mailbox.</summary>
    public class MAPIFolder {
        private readonly Application application;
        private readonly string path;

        internal MAPIFolder(Application application, string path) {
            this.application = application;
            this.path = path;
        }

        public string StoreID {
            get { return application.Mailbox; }
        }

        /// <summary>
        /// Each access reads the folder anew and takes only its .txt files, in ordinal name order.
        /// The result is a snapshot rather than Outlook's live Items, though mails already loaded
        /// keep their objects through Application.Load.
        /// </summary>
        public Items Items {
            get {
                List<object> mails = new List<object>();
                string[] files = Directory.GetFiles(path, "*.txt");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files) mails.Add(application.Load(file));
                return new Items(mails);
            }
        }
    }

    /// <summary>Items of a folder or a selection.</summary>
    public class Items : IEnumerable {
        private readonly List<object> items;

        internal Items(List<object> items) {
            this.items = items;
        }

        public IEnumerator GetEnumerator() {
            return items.GetEnumerator();
        }
    }

    public class Selection : Items {
        internal Selection(List<object> items) : base(items) {
        }
    }

    public class MailItem {
        private readonly Application application;
        private Inspector inspector;

        internal MailItem(Application application, string file) {
            this.application = application;
            EntryID = file ?? "";
            if (file == null) return;
            string[] lines = File.ReadAllLines(file);
            int i = 0;
            for (; i < lines.Length && lines[i].Length > 0; i++) {
                int colon = lines[i].IndexOf(':');
                if (colon < 0) continue;
                string value = lines[i].Substring(colon + 1).Trim();
                // Header names are compared without regard to case, and unknown headers are
                // skipped. Date goes through DateTime.Parse with the invariant culture, so a date
                // it cannot read throws and the mail cannot be loaded, whereas Outlook reads
                // stored properties.
                switch (lines[i].Substring(0, colon).Trim().ToLowerInvariant()) {
                    case "from": SenderName = value; break;
                    case "to": To = value; break;
                    case "cc": CC = value; break;
                    case "subject": Subject = value; break;
                    case "date": ReceivedTime = DateTime.Parse(value, CultureInfo.InvariantCulture); break;
                }
            }
            Body = string.Join("\r\n", lines, Math.Min(i + 1, lines.Length), Math.Max(0, lines.Length - i - 1));
        }

        /// <summary>The file of the mail; empty for a new item until it is saved.</summary>
        public string EntryID { get; private set; }
        public string Subject { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string SenderName { get; set; }
        public DateTime ReceivedTime { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public OlBodyFormat BodyFormat { get; set; }

        /// <summary>The subject without its RE: and FW: prefixes, as Outlook threads mails.</summary>
        public string ConversationTopic {
            // The topic is derived from the subject on each read, unlike Outlook, which keeps it
            // as a stored property. For example, "RE: Fw: Hello" gives "Hello".
            get { return Regex.Replace(Subject ?? "", @"^\s*((re|fw|fwd)\s*:\s*)*", "", RegexOptions.IgnoreCase).Trim(); }
        }

        /// <summary>Writes the mail to its file; a new one goes to the mailbox's Drafts folder.</summary>
        public void Save() {
            if (EntryID.Length == 0) {
                string drafts = Path.Combine(application.Mailbox, "Drafts");
                Directory.CreateDirectory(drafts);
                EntryID = Path.Combine(drafts, Guid.NewGuid().ToString("N") + ".txt");
                application.Saved(this);
            }
            // Only the headers and the plain Body are written to the file. HTMLBody and BodyFormat
            // are not written, so a later load from the file lacks them, unlike Outlook, which
            // keeps them with the item.
            StringBuilder text = new StringBuilder();
            text.Append("From: " + SenderName + "\nTo: " + To + "\n");
            if (!string.IsNullOrEmpty(CC)) text.Append("CC: " + CC + "\n");
            text.Append("Subject: " + Subject + "\nDate: " + ReceivedTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "\n\n");
            text.Append(Body);
            File.WriteAllText(EntryID, text.ToString());
        }

        /// <summary>The window that shows this item, made on first use.</summary>
        public Inspector GetInspector {
            get {
                if (inspector == null || inspector.Window.IsDisposed) inspector = new Inspector(application, this);
                return inspector;
            }
        }

        public void Display(object Modal) {
            Form window = GetInspector.Window;
            if (Modal is bool && (bool)Modal) window.ShowDialog(); else window.Show();
        }

        /// <summary>The body as a reader sees it: the HTML body's text when there is one.</summary>
        internal string ShownBody() {
            if (string.IsNullOrEmpty(HTMLBody)) return Body ?? "";
            string text = Regex.Replace(HTMLBody, @"<br\s*/?>|</p>|</div>|</tr>|<hr\s*/?>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = Regex.Replace(text, "&nbsp;?", " ");
            return System.Net.WebUtility.HtmlDecode(text);
        }
    }

    /// <summary>
    /// The window of one item: its command bars, the add-ins' ribbon buttons, the header and body.
    /// </summary>
    public class Inspector : InspectorEvents_10_Event {
        private readonly MailItem item;
        internal readonly Form Window;

        public event InspectorEvents_10_CloseEventHandler Close;

        internal Inspector(Application application, MailItem item) {
            this.item = item;
            Application = application;
            Window = new Form { Text = item.Subject, ClientSize = new Size(560, 420) };
            TextBox body = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = item.ShownBody() };
            Label header = new Label { Dock = DockStyle.Top, Height = 70, Padding = new Padding(4),
                Text = (item.SenderName != null ? "From: " + item.SenderName + "\r\n" : "") + "To: " + item.To + "\r\nCC: " + item.CC + "\r\nSubject: " + item.Subject };
            Window.Controls.Add(body);
            Window.Controls.Add(header);
            CommandBars = new CommandBars(Window, false);
            Window.FormClosed += delegate {
                if (Close != null) Close();
            };
            application.Inspectors.Raise(this);
            Stubs.OutlookHost.AddRibbons(application, this, item.EntryID.Length == 0 ? "Microsoft.Outlook.Mail.Compose" : "Microsoft.Outlook.Mail.Read");
        }

        public Application Application { get; private set; }

        public object CurrentItem {
            get { return item; }
        }

        public CommandBars CommandBars { get; private set; }

        public void Activate() {
            Window.Activate();
        }
    }

    public class Inspectors : IEnumerable {
        private readonly List<Inspector> open = new List<Inspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        internal void Raise(Inspector inspector) {
            open.Add(inspector);
            inspector.Window.FormClosed += delegate { open.Remove(inspector); };
            if (NewInspector != null) NewInspector(inspector);
        }

        public IEnumerator GetEnumerator() {
            return open.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// The main window: the mailbox's folders, the mails of the current one, menus and toolbars.
    /// </summary>
    public class ExplorerClass : ExplorerEvents_10_Event {
        private readonly Application application;
        internal readonly Form Window;
        private readonly ListBox folders = new ListBox { Dock = DockStyle.Left, Width = 140, IntegralHeight = false };
        private readonly ListView mails = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };

        public event ExplorerEvents_10_CloseEventHandler Close;

        internal ExplorerClass(Application application) {
            this.application = application;
            Window = new Form { Text = "Outlook - " + application.Mailbox, ClientSize = new Size(760, 460) };
            mails.Columns.Add("From", 160);
            mails.Columns.Add("Subject", 360);
            mails.Columns.Add("Received", 130);
            mails.DoubleClick += delegate {
                if (mails.SelectedItems.Count > 0) ((MailItem)mails.SelectedItems[0].Tag).Display(false);
            };
            string[] paths = Directory.GetDirectories(application.Mailbox);
            Array.Sort(paths, StringComparer.Ordinal);
            foreach (string path in paths) folders.Items.Add(Path.GetFileName(path));
            folders.SelectedIndexChanged += delegate { ShowFolder(); };
            Window.Controls.Add(mails);
            Window.Controls.Add(folders);
            CommandBars = new CommandBars(Window, true);
            CommandBarPopup file = (CommandBarPopup)CommandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, 1, "", 1, true);
            file.Caption = "&File";
            CommandBarButton exit = (CommandBarButton)file.Controls.Add(MsoControlType.msoControlButton, 1, "", 1, true);
            exit.Caption = "E&xit";
            exit.Click += delegate(CommandBarButton button, ref bool cancel) { Window.Close(); };
            Window.FormClosing += delegate {
                if (Close != null) Close();
            };
            int inbox = folders.Items.IndexOf("Inbox");
            if (folders.Items.Count > 0) folders.SelectedIndex = Math.Max(inbox, 0);
        }

        public CommandBars CommandBars { get; private set; }

        public MAPIFolder CurrentFolder {
            get { return folders.SelectedItem == null ? null : new MAPIFolder(application, Path.Combine(application.Mailbox, (string)folders.SelectedItem)); }
        }

        public Selection Selection {
            get {
                List<object> selected = new List<object>();
                foreach (ListViewItem row in mails.SelectedItems) selected.Add(row.Tag);
                return new Selection(selected);
            }
        }

        internal void ShowFolder() {
            mails.Items.Clear();
            foreach (MailItem mail in CurrentFolder.Items) {
                ListViewItem row = new ListViewItem(new[] { mail.SenderName, mail.Subject, mail.ReceivedTime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) });
                row.Tag = mail;
                mails.Items.Add(row);
            }
        }
    }
}
