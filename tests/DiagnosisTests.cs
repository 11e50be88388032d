/*
 * Tests the diagnosis window frmDiagnosis through steps handed to Ui.Run: which registry values a
 * diagnosis repairs, the groups and images it shows, Cancel or closing during a run, and the
 * report draft. The tool's product comes from the Product entry of its settings, reached by
 * reflection, and Dispose resets it to ELMPro and removes the add-in and DisabledItems keys that
 * tests create. Run creates a new form for every call, captures it first and ends with a step that
 * waits for Finished before clicking Cancel, so a test's steps may leave a diagnosis running.
 */
using System;
using System.Configuration;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DiagnosisEasyMailTool;
using Microsoft.Win32;
using Xunit;

namespace Tests {
    /// <summary>The diagnosis window, as Program.Main opens it.</summary>
    public class DiagnosisTests : IDisposable {
        /// <summary>
        /// Each product's add-in key is this path plus its ProgId, such as
        /// OutlookEasyLinkMailAddin.Connect.
        /// </summary>
        private const string Addins = @"Software\Microsoft\Office\Outlook\Addins\";
        /// <summary>
        /// A repair must rename this key to the same path plus ".old", keeping its values.
        /// </summary>
        private const string Disabled = @"Software\Microsoft\Office\12.0\Outlook\Resiliency\DisabledItems";
        private frmDiagnosis form;

        /// <summary>
        /// Some texts hold %, which tests replace with a product or file name before comparing.
        /// </summary>
        private static string Message(string name) {
            return new ResourceManager("DiagnosisEasyMailTool.Message", typeof(frmDiagnosis).Assembly).GetString(name);
        }

        private static void SetProduct(string product) {
            // The indexer sets the value on the shared Default instance in memory without saving
            // it, so the product carries over to later tests in the process until Dispose resets
            // it.
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(frmDiagnosis).Assembly
                .GetType("DiagnosisEasyMailTool.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Product"] = product;
        }

        public void Dispose() {
            SetProduct("ELMPro");
            foreach (string addin in new[] { "ELMCombineProOLAddin", "EMEOLAddin", "OutlookEasyLinkMailAddin", "EasyMailTrimmerOLAddin" })
                Ui.DeleteKeys(Addins + addin + ".Connect");
            // Both the key and its .old copy are removed, so the next test starts with neither.
            Ui.DeleteKeys(Disabled, Disabled + ".old");
        }

        private void Run(params Action[] steps) {
            // For n steps the array holds n + 2 actions: capture the form, the steps, then wait
            // and Cancel.
            Action[] all = new Action[steps.Length + 2];
            all[0] = () => form = Ui.Top<frmDiagnosis>();
            steps.CopyTo(all, 1);
            all[steps.Length + 1] = () => {
                Ui.WaitFor(Finished);
                Ui.Get<Button>(form, "btnCancel").PerformClick();
            };
            Ui.Run(() => new frmDiagnosis().ShowDialog(), all);
        }

        /// <summary>A diagnosis has ended: its click enables both buttons again, last of all.</summary>
        private bool Finished() {
            return Ui.Get<Button>(form, "btnDiagnose").Enabled && Ui.Get<Button>(form, "btnReport").Enabled;
        }

        private int Image(string label) {
            // 2 means not yet run; the tests expect 0 for an add-in that needed no repair and 1
            // after one was repaired.
            return Ui.Get<Label>(form, label).ImageIndex;
        }

        [Fact]
        public void OpensEmptyWithNotYetRunImagesAndCancelCloses() {
            Run(() => {
                Assert.Empty(Ui.Get<ListView>(form, "lvInfomation").Items);
                // Five groups; the tests read group 1 for the add-in, 2 for the environment and 3
                // for files and components.
                Assert.Equal(5, Ui.Get<ListView>(form, "lvInfomation").Groups.Count);
                foreach (string label in new[] { "lblProgress", "lblAddin", "lblEnviroment", "lblFiles", "lblCheckOutlook" })
                    Assert.Equal(2, Image(label));
            });
            // Cancel with no diagnosis running must dispose the form, not only hide it.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void DiagnoseRepairsTheAddinAndReportsEveryGroup() {
            string addin = Addins + "OutlookEasyLinkMailAddin.Connect";
            // LoadBehavior 2 and a DisabledItems entry are both set up for the default product to
            // repair: the value must go to 3 and the key to .old with its item.
            Registry.CurrentUser.CreateSubKey(addin).SetValue("LoadBehavior", 2);
            Registry.CurrentUser.CreateSubKey(Disabled).SetValue("item", "x");
            Run(() => {
                Ui.Get<Button>(form, "btnDiagnose").PerformClick();
                // These asserts follow the click directly, so the diagnosis must be over by the
                // time PerformClick returns.
                Assert.Equal(3, Registry.CurrentUser.OpenSubKey(addin).GetValue("LoadBehavior"));
                Assert.Null(Registry.CurrentUser.OpenSubKey(Disabled));
                Assert.Equal("x", Registry.CurrentUser.OpenSubKey(Disabled + ".old").GetValue("item"));
                ListView list = Ui.Get<ListView>(form, "lvInfomation");
                Assert.Contains(Message("Message_0018").Replace("%", "EasyLinkMail"), list.Groups[1].Items[0].Text);
                Assert.Contains(Message("Message_0013").Replace("%", "SbmLib.dll"), Texts(list.Groups[3]));
                Assert.Equal(Message("Message_0004"), list.Groups[2].Items[0].Text);
                Assert.Equal(1, Image("lblAddin"));
                Assert.Equal(0, Image("lblEnviroment"));
                Assert.Equal(1, Image("lblFiles"));
                // Progress and Outlook checks must have left their not-yet-run image, and the bar
                // must end at its maximum.
                Assert.NotEqual(2, Image("lblProgress"));
                Assert.NotEqual(2, Image("lblCheckOutlook"));
                Assert.Equal(Message("Message_0001"), Ui.Get<Label>(form, "lblDiagnosisInfo").Text);
                Assert.Equal(Ui.Get<ProgressBar>(form, "progressBar").Maximum, Ui.Get<ProgressBar>(form, "progressBar").Value);
            });
        }

        private static string Texts(ListViewGroup group) {
            string texts = "";
            foreach (ListViewItem item in group.Items) texts += item.Text + "\n";
            return texts;
        }

        [Fact]
        public void EachProductChecksItsOwnAddin() {
            // Each row gives a product code, the ProgId it must set to LoadBehavior 3 and a file
            // name that must appear in the files group.
            string[][] products = {
                new[] { "ECM", "ELMCombineProOLAddin.Connect", "Redemption.dll" },
                new[] { "EEM", "EMEOLAddin.Connect", "EMELib.dll" },
                new[] { "ELM", "OutlookEasyLinkMailAddin.Connect", "SbmLib.dll" },
                new[] { "EMT", "EasyMailTrimmerOLAddin.Connect", "EMTLib.dll" } };
            foreach (string[] product in products) {
                SetProduct(product[0]);
                // One Run per product, so each gets a fresh form after SetProduct.
                Run(() => {
                    Ui.Get<Button>(form, "btnDiagnose").PerformClick();
                    Assert.Equal(3, Registry.CurrentUser.OpenSubKey(Addins + product[1]).GetValue("LoadBehavior"));
                    Assert.Contains(product[2], Texts(Ui.Get<ListView>(form, "lvInfomation").Groups[3]));
                    Assert.Equal(Message("Message_0001"), Ui.Get<Label>(form, "lblDiagnosisInfo").Text);
                });
            }
        }

        [Fact]
        public void CancelOrClosingDuringADiagnosisClosesTheWindowWhenItEnds() {
            // Tried once with Cancel and once by closing the form. Inside the handler the form
            // must not yet be disposed; once the click has returned, it must show Message_0001 and
            // be disposed.
            foreach (bool cancel in new[] { true, false }) {
                bool disposedAtOnce = false;
                // Show rather than ShowDialog, so this run's only step can start the diagnosis on
                // a modeless form.
                Ui.Run(() => { form = new frmDiagnosis(); form.Show(); }, () => {
                    Label info = Ui.Get<Label>(form, "lblDiagnosisInfo");
                    // The user clicks Cancel, or closes the window, as the files group begins.
                    info.TextChanged += delegate {
                        if (info.Text != Message("Message_0015")) return;
                        if (cancel) Ui.Get<Button>(form, "btnCancel").PerformClick(); else form.Close();
                        disposedAtOnce = form.IsDisposed;
                    };
                    Ui.Get<Button>(form, "btnDiagnose").PerformClick();
                    Assert.False(disposedAtOnce);
                    Assert.Equal(Message("Message_0001"), info.Text);
                    Assert.True(form.IsDisposed);
                });
            }
        }

        [Fact]
        public void AComponentBesideTheToolIsRegisteredAgain() {
            // An empty Redemption.dll in the base directory must, for product ECM, be listed in
            // the files group with Message_0014; the finally deletes it so other tests find none.
            string component = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Redemption.dll");
            File.WriteAllBytes(component, new byte[0]);
            SetProduct("ECM");
            try {
                Run(() => {
                    Ui.Get<Button>(form, "btnDiagnose").PerformClick();
                    Assert.Equal(Message("Message_0001"), Ui.Get<Label>(form, "lblDiagnosisInfo").Text);
                    Assert.Contains(Message("Message_0014").Replace("%", "Redemption.dll"), Texts(Ui.Get<ListView>(form, "lvInfomation").Groups[3]));
                });
            } finally {
                File.Delete(component);
            }
        }

        [Fact]
        public void AnAddinThatLoadsNeedsNoRepair() {
            // LoadBehavior is already 3: the add-in image must be 0 and DisabledItems must stay
            // where it is.
            Registry.CurrentUser.CreateSubKey(Addins + "OutlookEasyLinkMailAddin.Connect").SetValue("LoadBehavior", 3);
            Registry.CurrentUser.CreateSubKey(Disabled).SetValue("item", "x");
            Run(() => {
                Ui.Get<Button>(form, "btnDiagnose").PerformClick();
                Assert.Equal(0, Image("lblAddin"));
                Assert.NotNull(Registry.CurrentUser.OpenSubKey(Disabled));
            });
        }

        [Fact]
        public void TheFormsCultureIsTheProductsLanguage() {
            // The static field culture of Utils is read by reflection; Language zh-CN under the
            // EasyMailTrimmer key with product EMT must put zh-CN in it. The finally resets it to
            // en-us because the field outlives the form.
            System.Reflection.FieldInfo culture = typeof(frmDiagnosis).Assembly.GetType("DiagnosisEasyMailTool.Utils").GetField("culture");
            Registry.CurrentUser.CreateSubKey(@"Software\ZenmeNex\EasyMailTrimmer\").SetValue("Language", "zh-CN");
            SetProduct("EMT");
            try {
                Run(() => Assert.Equal("zh-CN", culture.GetValue(null)));
            } finally {
                culture.SetValue(null, "en-us");
                Ui.DeleteKeys(@"Software\ZenmeNex\EasyMailTrimmer\");
            }
        }

        [Fact]
        public void AProductWithoutDiagnosisEndsInTheErrorBox() {
            // For EMA the top window's text must be Message_0002, and after it is closed both
            // buttons must be enabled again.
            SetProduct("EMA");
            Run(() => Ui.Get<Button>(form, "btnDiagnose").PerformClick(),
                () => Assert.Equal(Message("Message_0002"), Ui.Top().Text),
                () => Ui.CloseMessage(),
                () => {
                    Ui.WaitFor(() => Ui.Get<Button>(form, "btnDiagnose").Enabled);
                    Assert.True(Ui.Get<Button>(form, "btnReport").Enabled);
                });
        }

        [Fact]
        public void ReportOpensADraftWithTheResults() {
            // Report is clicked only after Finished; its draft must be titled Error report, carry
            // To and CC lines and list the results, with the Message_0013 line for
            // Chinese_ELMResources.reg under the files heading.
            Run(() => Ui.Get<Button>(form, "btnDiagnose").PerformClick(),
                () => {
                    Ui.WaitFor(Finished);
                    Ui.Get<Button>(form, "btnReport").PerformClick();
                },
                () => {
                    Form draft = Ui.Top();
                    Assert.Equal("Error report", draft.Text);
                    string shown = Ui.Shown(draft);
                    Assert.Contains("To: techsupport@vendor.example", shown);
                    Assert.Contains("CC: contact@partner.example", shown);
                    Assert.Contains("Diagnosis Results:", shown);
                    Assert.Matches(@"Files and components\s+" + Message("Message_0013").Replace("%", "Chinese_ELMResources.reg"), shown);
                    draft.Close();
                });
        }
    }
}
