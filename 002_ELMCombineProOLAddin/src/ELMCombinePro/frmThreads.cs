/*
 * Builds a details list of the given mails in the order received, which is oldest first when
 * EmailsCombine's Thread supplies them. It has three columns: sender, subject and received time. A
 * ListView group is created the first time each ConversationTopic appears. Each row keeps its
 * MailItem in Tag, so a double-click can open that mail.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELMCombineProOLAddin;
using Microsoft.Office.Interop.Outlook;

namespace ELMCombinePro
{
    /// <summary>
    /// Mails grouped by thread, one group per topic, oldest first; a double-click opens a mail.
    /// </summary>
    public class frmThreads : Form
    {
        private readonly ListView lvThreads = new ListView();

        public frmThreads(List<MailItem> mails)
        {
            this.Text = Utils.GetMessage("menuViewThread");
            this.ClientSize = new Size(640, 400);
            lvThreads.Dock = DockStyle.Fill;
            lvThreads.View = View.Details;
            lvThreads.FullRowSelect = true;
            lvThreads.Columns.Add(Utils.GetMessage("threadFrom"), 150);
            lvThreads.Columns.Add(Utils.GetMessage("threadSubject"), 330);
            lvThreads.Columns.Add(Utils.GetMessage("threadReceived"), 130);
            Dictionary<string, ListViewGroup> groups = new Dictionary<string, ListViewGroup>();
            foreach (MailItem mail in mails)
            {
                ListViewGroup group;
                // The dictionary is keyed by topic, so mails with topics A, B, A produce two
                // groups, and the third row joins the first group.
                if (!groups.TryGetValue(mail.ConversationTopic, out group))
                {
                    group = new ListViewGroup(mail.ConversationTopic);
                    groups.Add(mail.ConversationTopic, group);
                    lvThreads.Groups.Add(group);
                }
                ListViewItem row = new ListViewItem(new[] { mail.SenderName, mail.Subject, mail.ReceivedTime.ToString("g") }, group);
                row.Tag = mail;
                lvThreads.Items.Add(row);
            }
            lvThreads.DoubleClick += delegate
            {
                // Only the first selected row is opened.
                if (lvThreads.SelectedItems.Count > 0) ((MailItem)lvThreads.SelectedItems[0].Tag).Display(false);
            };
            this.Controls.Add(lvThreads);
        }
    }
}
