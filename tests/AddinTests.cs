using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ELMCombineProOLAddin;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Tests {
    /// <summary>The add-in, loaded by the stand-in Outlook over a mailbox of four mails.</summary>
    public class AddinTests : IDisposable {
        /// <summary>
        /// The add-in's options key, where tests set CombineMode, FirstUseDate and ExpiredDateDelay
        /// values and read them back.
        /// </summary>
        private const string Options = @"Software\ZenmeNex\ELMCombinePro\";
        private readonly string mailbox = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private ExplorerClass explorer;
        private Form window;

        public AddinTests() {
            Directory.CreateDirectory(Path.Combine(mailbox, "Contacts"));
            // File names do not follow dates: mail 0 is Dee's forward, dated after Ann and Bob, so
            // the order of the combined mail must come from dates. Mail 2 quotes mail 1 under an
            // Original Message line, which the Condense mode must drop.
            Mail("1", "Ann", "Budget plan", "2026-12-01 09:00", "Here is the plan.");
            Mail("2", "Bob", "RE: Budget plan", "2026-12-02 10:00", "Looks good.\n\n-----Original Message-----\nHere is the plan.");
            // Mails 3, 4 and 5 start outside the Budget plan thread; the append test moves each
            // one into it.
            Mail("3", "Cy", "Lunch", "2026-12-03 12:00", "Noon?");
            Mail("0", "Dee", "Fw: Budget plan", "2026-12-04 08:00", "See below.");
            Mail("4", "Eve", "Dinner", "2026-12-05 18:00", "At eight?");
            Mail("5", "Fay", "Tea", "2026-12-06 16:00", "At four?");
            Microsoft.Office.Interop.Outlook.Application application = Stubs.OutlookHost.Start(mailbox);
            // LoadAddIns connects the add-in only when its LoadBehavior value is missing or 3, so
            // Dispose deletes that key and a test that sets it to 2 cannot keep the add-in out of
            // the next test.
            Stubs.OutlookHost.LoadAddIns(application, typeof(Connect).Assembly.Location);
            explorer = application.ActiveExplorer();
            window = Ui.Get<Form>(explorer, "Window");
        }

        public void Dispose() {
            Directory.Delete(mailbox, true);
            Ui.DeleteKeys(Options, @"Software\Microsoft\Office\Outlook\Addins\ELMCombineProOLAddin.Connect");
        }

        private void Mail(string name, string from, string subject, string date, string body) {
            Directory.CreateDirectory(Path.Combine(mailbox, "Inbox"));
            File.WriteAllText(Path.Combine(mailbox, "Inbox", name + ".txt"), "From: " + from + "\nTo: me\nSubject: " + subject + "\nDate: " + date + "\n\n" + body);
        }

        /// <summary>
        /// Steps run in the order given and a closing step follows them, so Run(a, b) passes [a, b,
        /// close].
        /// </summary>
        private void Run(params Action[] steps) {
            Action[] all = new Action[steps.Length + 1];
            steps.CopyTo(all, 0);
            all[steps.Length] = () => window.Close();
            Ui.Run(() => window.ShowDialog(), all);
        }

        /// <summary>
        /// Null once the add-in has removed its popup, which several tests assert.
        /// </summary>
        private CommandBarPopup Menu {
            get { return (CommandBarPopup)explorer.CommandBars.ActiveMenuBar.Controls["ELMCombinePro"]; }
        }

        /// <summary>The menu item at the position that OnStartupComplete gives it.</summary>
        private void Click(int item, int subItem = 0) {
            // Index 1 is the first item, as in Office command bar collections; a nonzero subItem
            // treats that item as a popup and takes its child, so Click(3, 2) runs the second
            // entry under the third item.
            CommandBarControl control = Menu.Controls[item];
            if (subItem > 0) control = ((CommandBarPopup)control).Controls[subItem];
            control.Execute();
        }

        /// <summary>Selects the mails with these subjects in the explorer's list.</summary>
        private void Select(params string[] subjects) {
            // Every row is set, so a row not named is deselected; the subject is read from the
            // row's second column.
            foreach (ListViewItem row in Ui.Get<ListView>(explorer, "mails").Items)
                row.Selected = Array.IndexOf(subjects, row.SubItems[1].Text) >= 0;
        }

        private static string Subject(string file) {
            return File.ReadAllLines(file)[2];
        }

        [Fact]
        public void LoadAddsMenuAndToolbarAndClosingRemovesThem() {
            Run(() => {
                // Ten menu items and a second command bar while connected; after the window
                // closes, the popup must be gone and one bar left.
                Assert.Equal(10, Menu.Controls.Count);
                Assert.Equal("View Combined Email", Menu.Controls[1].Caption);
                Assert.Equal(2, explorer.CommandBars.Count);
                Assert.Equal(3, ((CommandBarPopup)explorer.CommandBars["ELMCombinePro"].Controls[1]).Controls.Count);
            });
            Assert.Null(explorer.CommandBars.ActiveMenuBar.Controls["ELMCombinePro"]);
            Assert.Equal(1, explorer.CommandBars.Count);
        }

        [Fact]
        public void CombinedEmailHoldsTheThreadOldestFirst() {
            // Selecting only the forward must still bring up the whole thread: a draft titled with
            // the root subject holding Ann, Bob and Dee in date order, without the Lunch mail.
            Run(() => { Select("Fw: Budget plan"); Click(1); },
                () => {
                    Form draft = Ui.Top();
                    Assert.Equal("Budget plan", draft.Text);
                    Assert.Matches("(?s)Ann.*Here is the plan.*Bob.*Looks good.*Original Message.*Dee.*See below", Ui.Shown(draft));
                    Assert.DoesNotContain("Lunch", Ui.Shown(draft));
                    draft.Close();
                    // CombineMode is changed in the registry between two clicks, and the second
                    // draft must already leave out the quoted Original Message text.
                    Registry.CurrentUser.CreateSubKey(Options).SetValue("CombineMode", "Condense");
                    Click(1);
                },
                () => {
                    Assert.DoesNotMatch("Original Message", Ui.Shown(Ui.Top()));
                    Ui.Top().Close();
                });
        }

        /// <summary>
        /// Displays each mail with that subject and returns the last inspector in the Inspectors of
        /// a new Application, or null when that list is empty.
        /// </summary>
        private Inspector Open(string subject) {
            foreach (MailItem mail in explorer.CurrentFolder.Items)
                if (mail.Subject == subject) mail.Display(false);
            Inspector opened = null;
            foreach (Inspector inspector in new Microsoft.Office.Interop.Outlook.Application().Inspectors) opened = inspector;
            return opened;
        }

        [Fact]
        public void AppendJoinsTheThreadFromMenuInspectorToolbarAndRibbon() {
            Inspector inspector = null;
            // Mail 3 is appended from the menu, mail 4 from the inspector's command bar and mail 5
            // from the ribbon, each time into the selected Budget plan thread, and each must come
            // out with subject RE: Budget plan.
            Run(() => { Select("Budget plan", "Lunch"); Click(2); },
                () => {
                    Assert.Equal("Subject: RE: Budget plan", Subject(Path.Combine(mailbox, "Inbox", "3.txt")));
                    Select("Budget plan");
                    inspector = Open("Dinner");
                    inspector.CommandBars["ELMCombinePro"].Controls[1].Execute();
                    Assert.Equal("Subject: RE: Budget plan", Subject(Path.Combine(mailbox, "Inbox", "4.txt")));
                    Ui.Get<Form>(inspector, "Window").Close();
                    inspector = Open("Tea");
                    // AddRibbons shows each ribbon tab as a ToolStrip whose first item is the tab
                    // label plus a colon, so Items[1] is the tab's first button.
                    foreach (Control bar in Ui.Get<Form>(inspector, "Window").Controls)
                        if (bar is ToolStrip && ((ToolStrip)bar).Items[0].Text == "Conversation:") ((ToolStrip)bar).Items[1].PerformClick();
                    Assert.Equal("Subject: RE: Budget plan", Subject(Path.Combine(mailbox, "Inbox", "5.txt")));
                    Ui.Get<Form>(inspector, "Window").Close();
                });
        }
    
        [Fact]
        public void ThreadViewsGroupAllMailsOrTheSelectedThread() {
            // The all-threads view must list groups in the order Budget plan, Lunch, Dinner, Tea,
            // with the forward counted in the three Budget plan mails and Ann first; Click(3, 2)
            // must show only the selected mail's thread.
            Run(() => Click(3, 1),
                () => {
                    ListView threads = Ui.Get<ListView>(Ui.Top(), "lvThreads");
                    Assert.Equal(new[] { "Budget plan", "Lunch", "Dinner", "Tea" }, Headers(threads));
                    Assert.Equal("Ann", threads.Groups[0].Items[0].Text);
                    Assert.Equal(3, threads.Groups[0].Items.Count);
                    Ui.Top().Close();
                    Select("Lunch");
                    Click(3, 2);
                },
                () => {
                    Assert.Equal(new[] { "Lunch" }, Headers(Ui.Get<ListView>(Ui.Top(), "lvThreads")));
                    Ui.Top().Close();
                });
        }

        /// <summary>
        /// Headers in group order, so Assert.Equal checks order as well as membership.
        /// </summary>
        private static string[] Headers(ListView list) {
            string[] headers = new string[list.Groups.Count];
            for (int i = 0; i < headers.Length; i++) headers[i] = list.Groups[i].Header;
            return headers;
        }

        [Fact]
        public void OptionsRelabelTheMenusAndDisableTheAddin() {
            // Choosing zh-CN and accepting must relabel the menu at once; clearing chkEnabled must
            // set LoadBehavior to 2 and remove the menu and the second command bar while the
            // window is still open.
            Run(() => Click(4),
                () => {
                    Ui.Get<ComboBox>(Ui.Top(), "cboLanguage").SelectedItem = "zh-CN";
                    ((Form)Ui.Top()).AcceptButton.PerformClick();
                },
                () => {
                    Assert.Equal("查看合并邮件", Menu.Controls[1].Caption);
                    Click(4);
                },
                () => {
                    Ui.Get<CheckBox>(Ui.Top(), "chkEnabled").Checked = false;
                    ((Form)Ui.Top()).AcceptButton.PerformClick();
                },
                () => {
                    Assert.Equal(2, Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Outlook\Addins\ELMCombineProOLAddin.Connect").GetValue("LoadBehavior"));
                    Assert.Null(Menu);
                    Assert.Equal(1, explorer.CommandBars.Count);
                });
        }

        [Fact]
        public void ActivationTellAFriendAndAboutOpenTheirWindows() {
            // Item 6 opens the activation wizard, item 5 a draft to tell a friend and item 10 a
            // message showing the days left of a fresh trial.
            Run(() => Click(6),
                () => {
                    Assert.Equal("frmActiveMain", Ui.Top().Name);
                    Ui.Top().Close();
                },
                () => Click(5),
                () => {
                    Assert.Equal("Have a look at ELMCombinePro", Ui.Top().Text);
                    Ui.Top().Close();
                    Click(10);
                },
                () => Assert.Contains("Trial version: 30 days left.", Ui.CloseMessage()));
        }

        [Fact]
        public void DelaySerialsExtendTheTrialOnceEachAndGiveTheWindowBack() {
            // Four rounds: delay serial 1, then 2, each entered twice. The first try must show
            // message 60072 with {0} replaced by 30 or 60 and the second message 60071, and both
            // must leave ExpiredDateDelayN at "1".
            List<Action> steps = new List<Action>();
            foreach (string[] delay in new[] { new[] { "1", "30" }, new[] { "2", "60" } })
                foreach (string message in new[] { ActiveTests.Message("60072").Replace("{0}", delay[1]), ActiveTests.Message("60071") }) {
                    // Declared inside the loop, so each round's steps share their own flag; it
                    // becomes true only once Click(6) has returned, and the last step waits for it
                    // before checking that the main window is enabled again.
                    bool ended = false;
                    steps.Add(() => { Click(6); ended = true; });
                    steps.Add(() => {
                        // 24 characters plus the delay digit make the 25 that TypeSerial splits.
                        ActiveTests.TypeSerial(Ui.Top(), "DELAYSERIALPLACEHOLDER00" + delay[0]);
                        Ui.Get<Button>(Ui.Top(), "btnNext").PerformClick();
                    });
                    steps.Add(() => Assert.Equal(message, Ui.CloseMessage()));
                    steps.Add(() => {
                        Ui.WaitFor(() => ended);
                        Assert.True(window.Enabled);
                        Assert.Equal("1", Registry.CurrentUser.OpenSubKey(Options).GetValue("ExpiredDateDelay" + delay[0]));
                    });
                }
            Run(steps.ToArray());
        }

        [Fact]
        public void PagesThatCannotOpenShowTheError() {
            // Items 7, 8 and 9 must each bring up a window titled Error, which the next step
            // closes before the following click.
            Run(() => Click(7),
                () => Assert.Equal("Error", Ui.Top().Text),
                () => Ui.CloseMessage(),
                () => Click(8),
                () => Assert.Equal("Error", Ui.Top().Text),
                () => Ui.CloseMessage(),
                () => Click(9),
                () => Assert.Equal("Error", Ui.Top().Text),
                () => Ui.CloseMessage());
        }

        [Fact]
        public void AnEndedTrialRefusesCombiningButNotViewing() {
            // A first-use date 31 days back passes the 30 days a fresh trial reports. Combining
            // and appending must then be refused while the thread view still opens, and setting
            // ExpiredDateDelay1 to "1" must let combining work again.
            Registry.CurrentUser.CreateSubKey(Options).SetValue("FirstUseDate", DateTime.Today.AddDays(-31).ToString("yyyy-MM-dd"));
            Run(() => { Select("Lunch"); Click(1); },
                () => Assert.Contains("trial period has ended", Ui.CloseMessage()),
                () => Click(2),
                () => Assert.Contains("trial period has ended", Ui.CloseMessage()),
                () => Click(3, 2),
                () => Ui.Top<ELMCombinePro.frmThreads>().Close(),
                () => {
                    Registry.CurrentUser.CreateSubKey(Options).SetValue("ExpiredDateDelay1", "1");
                    Click(1);
                },
                () => {
                    Assert.Equal("Lunch", Ui.Top().Text);
                    Ui.Top().Close();
                });
        }

        [Fact]
        public void AFolderWithoutMailAsksForOne() {
            // Contacts holds no mails, so combining there must ask for a mail folder.
            Run(() => {
                    Ui.Get<ListBox>(explorer, "folders").SelectedItem = "Contacts";
                    Click(1);
                },
                () => Assert.Equal("Please select a mail folder first.", Ui.CloseMessage()));
        }
    }
}
