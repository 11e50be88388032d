using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ELMCombineProOLAddin;
using Microsoft.Office.Interop.Outlook;

namespace ELMCombinePro
{
    /// <summary>
    /// The thread jobs. A thread is the mails of one folder that share a ConversationTopic.
    /// </summary>
    public class EmailsCombine
    {
        /// <summary>False while a job runs; each job sets it back when it ends.</summary>
        public static bool end = true;

        /// <summary>Where a reply's quoted earlier text begins.</summary>
        private static readonly Regex quoted = new Regex(@"^(-{2,}\s*Original Message\s*-{2,}|>|On .* wrote:)", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        private static ExplorerClass ActiveExplorer()
        {
            return new Microsoft.Office.Interop.Outlook.Application().ActiveExplorer();
        }

        /// <summary>The first mail selected in the explorer, or null after asking for one.</summary>
        internal static MailItem SelectedMail(ExplorerClass explorer)
        {
            foreach (object item in explorer.Selection)
            {
                if (item is MailItem) return (MailItem)item;
            }
            MessageBox.Show(Utils.GetMessage("messageSelectMail"), Utils.GetMessage("Prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return null;
        }

        /// <summary>Combining and appending need the product activated or a trial day left.</summary>
        internal static bool Licensed(bool isActived, int remainDays)
        {
            if (isActived || remainDays > 0) return true;
            MessageBox.Show(Utils.GetMessage("messageTrialExpired"), Utils.GetMessage("Prompt"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>The mails of the folder, or of one topic in it, oldest first.</summary>
        internal static List<MailItem> Thread(MAPIFolder folder, string topic)
        {
            List<MailItem> mails = new List<MailItem>();
            foreach (object item in folder.Items)
            {
                MailItem mail = item as MailItem;
                if (mail != null && (topic == null || mail.ConversationTopic == topic)) mails.Add(mail);
            }
            mails.Sort((a, b) => a.ReceivedTime.CompareTo(b.ReceivedTime));
            return mails;
        }

        /// <summary>The mail joins the thread: its subject becomes "RE: " and the topic.</summary>
        internal static void JoinThread(MailItem thread, MailItem mail)
        {
            mail.Subject = "RE: " + thread.ConversationTopic;
            mail.Save();
        }

        /// <summary>
        /// A draft whose HTML body holds every mail of the selected mail's thread, oldest first; in
        /// Condense mode each body is cut before its quoted earlier text. Displayed, not saved.
        /// </summary>
        public void CombineEmail(MAPIFolder folder, bool isActived, int remainDays)
        {
            try
            {
                if (folder == null || !Licensed(isActived, remainDays)) return;
                MailItem selected = SelectedMail(ActiveExplorer());
                if (selected == null) return;
                bool condense = PublicClass.GetCombineMode() == Enums.ViewCombineMode.Condense;
                StringBuilder html = new StringBuilder("<html><body>");
                foreach (MailItem mail in Thread(folder, selected.ConversationTopic))
                {
                    string body = mail.Body ?? "";
                    Match quote = quoted.Match(body);
                    if (condense && quote.Success) body = body.Substring(0, quote.Index).TrimEnd();
                    html.Append("<p><b>" + WebUtility.HtmlEncode(mail.SenderName) + "</b><br>" + mail.ReceivedTime.ToString("g") + "<br>" + WebUtility.HtmlEncode(mail.Subject) + "</p>");
                    html.Append("<p>" + WebUtility.HtmlEncode(body).Replace("\r\n", "<br>").Replace("\n", "<br>") + "</p><hr>");
                }
                html.Append("</body></html>");
                MailItem combined = (MailItem)new Microsoft.Office.Interop.Outlook.Application().CreateItem(OlItemType.olMailItem);
                combined.Subject = selected.ConversationTopic;
                combined.HTMLBody = html.ToString();
                combined.BodyFormat = OlBodyFormat.olFormatHTML;
                combined.Display(false);
            }
            finally
            {
                end = true;
            }
        }

        /// <summary>
        /// The first selected mail names the thread; each other selected mail joins it.
        /// </summary>
        public void AppendEmail(MAPIFolder folder, bool isActived, int remainDays)
        {
            try
            {
                if (folder == null || !Licensed(isActived, remainDays)) return;
                ExplorerClass explorer = ActiveExplorer();
                MailItem thread = SelectedMail(explorer);
                if (thread == null) return;
                foreach (object item in explorer.Selection)
                {
                    if (item is MailItem && item != thread) JoinThread(thread, (MailItem)item);
                }
            }
            finally
            {
                end = true;
            }
        }

        /// <summary>
        /// A window listing the current folder's mails grouped by thread, or only the given mail's
        /// thread. Not refused when the trial has ended.
        /// </summary>
        public void ViewAllThread(ExplorerClass explorer, MailItem mail, bool isActived, int remainDays)
        {
            try
            {
                MAPIFolder folder = (explorer ?? ActiveExplorer()).CurrentFolder;
                if (folder == null) return;
                new frmThreads(Thread(folder, mail == null ? null : mail.ConversationTopic)).Show();
            }
            finally
            {
                end = true;
            }
        }

        /// <summary>The thread window for the selected mail's thread.</summary>
        public void ViewRelatedThread(ExplorerClass explorer, bool isActived, int remainDays)
        {
            try
            {
                MailItem selected = SelectedMail(explorer);
                if (selected != null) ViewAllThread(explorer, selected, isActived, remainDays);
            }
            finally
            {
                end = true;
            }
        }
    }
}
