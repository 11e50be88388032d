// Stand-in for Redemption, the COM library that reaches Outlook's store: this machine has no COM.
// A session works on the mailbox of the running stand-in Outlook (OutlookHost.cs).
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption {
    public enum rdoDefaultFolders {
        olFolderDrafts = 16
    }

    public interface RDOSession {
        void Logon(object ProfileName, object Password, object ShowDialog, object NewSession);
        RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType);
    }

    public class RDOSessionClass : RDOSession {
        private Outlook.Application application;

        public void Logon(object ProfileName, object Password, object ShowDialog, object NewSession) {
            if (Outlook.Application.Running == null) throw new InvalidOperationException("Outlook is not running.");
            application = Outlook.Application.Running;
        }

        /// <summary>
        /// This stub ignores FolderType and gives the same folder for any value, while Redemption
        /// returns the default folder of the type asked for.
        /// </summary>
        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) {
            return new RDOFolder(application);
        }
    }

    /// <summary>The Drafts folder, the one default folder served.</summary>
    public class RDOFolder {
        internal RDOFolder(Outlook.Application application) {
            Items = new RDOItems(application);
        }

        public RDOItems Items { get; private set; }
    }

    public class RDOItems {
        private readonly Outlook.Application application;

        internal RDOItems(Outlook.Application application) {
            this.application = application;
        }

        public RDOMail Add(object Type) {
            return new RDOMail((Outlook.MailItem)application.CreateItem(Outlook.OlItemType.olMailItem));
        }
    }

    public class RDOMail {
        private readonly Outlook.MailItem item;

        internal RDOMail(Outlook.MailItem item) {
            this.item = item;
        }

        public string Subject {
            get { return item.Subject; }
            set { item.Subject = value; }
        }

        public string HTMLBody {
            get { return item.HTMLBody; }
            set { item.HTMLBody = value; }
        }

        public void Display(object Modal) {
            item.Display(Modal);
        }
    }
}
