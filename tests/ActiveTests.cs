/*
 * Tests the activation wizard that ActiveClass.ActiveProduct opens, passing each check to Ui.Run
 * as a separate step. Open builds that step list, and its first step stores the frmActiveMain in
 * wizard, so later steps and Box find controls on that form by name. Each instance uses its own
 * registry path made from a fresh GUID, so a test can assert that a refused serial left nothing
 * under it. Message and TypeSerial are internal static because AddinTests reuses them for the same
 * wizard.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZenmeNex.EasyLinkMail.Active;

namespace Tests {
    /// <summary>The activation wizard, opened as the add-in opens it.</summary>
    public class ActiveTests {
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no dashes) per instance, so the key never exists
        /// when a test starts; the trailing backslash is part of the path handed to ActiveProduct.
        /// </summary>
        private readonly string regKey = @"Software\ZenmeNex\Test" + Guid.NewGuid().ToString("N") + @"\";
        private frmActiveMain wizard;

        /// <summary>
        /// Makes steps.Length + 1 actions and copies the caller's steps from slot 1, so two steps
        /// give [capture, step0, step1]; without slot 0, wizard would still be null when the first
        /// real step runs.
        /// </summary>
        private void Open(params Action[] steps) {
            Action[] all = new Action[steps.Length + 1];
            all[0] = () => wizard = Ui.Top<frmActiveMain>();
            steps.CopyTo(all, 1);
            // The wizard is opened for product "ECM" with this test's own registry path and the
            // file path of the assembly that holds ActiveClass.
            Ui.Run(() => ActiveClass.ActiveProduct(typeof(ActiveClass).Assembly.Location, "ECM", regKey), all);
        }

        /// <summary>
        /// GetString uses the current UI culture and gives null for an id missing from the
        /// resources, so an assertion against a wrong id compares with null.
        /// </summary>
        internal static string Message(string id) {
            return new ResourceManager("ZenmeNex.EasyLinkMail.Active.Message", typeof(ActiveClass).Assembly).GetString(id);
        }

        private TextBox Box(int n) {
            return Ui.Get<TextBox>(wizard, "txtSerialNo" + n);
        }

        /// <summary>
        /// Splits a 25-character serial into five 5-character parts; for "ABCDE…UVWXY", i = 2 takes
        /// Substring(10, 5), "KLMNO", into txtSerialNo3. A serial shorter than 25 characters makes
        /// Substring throw ArgumentOutOfRangeException.
        /// </summary>
        internal static void TypeSerial(Form wizard, string serial) {
            for (int i = 0; i < 5; i++) Ui.Get<TextBox>(wizard, "txtSerialNo" + (i + 1)).Text = serial.Substring(i * 5, 5);
        }

        private void ClickNext() {
            Ui.Get<Button>(wizard, "btnNext").PerformClick();
        }

        [Fact]
        public void OpensOnStepOneAndCancelCloses() {
            Open(() => {
                Assert.True(Ui.Get<Panel>(wizard, "Step1").Visible);
                Assert.False(Ui.Get<Panel>(wizard, "Step2").Visible);
                Assert.False(Ui.Get<Button>(wizard, "btnNext").Enabled);
                Assert.Contains("\r\n", Ui.Get<Label>(wizard, "Label1").Text);
                Assert.DoesNotContain("$$", Ui.Get<Label>(wizard, "Label14").Text);
                Ui.Get<Button>(wizard, "CancelFormButton").PerformClick();
            });
            // Checked after all steps have run, on the form captured in the first step: Cancel
            // must have hidden it.
            Assert.False(wizard.Visible);
        }

        [Fact]
        public void SerialBoxesMoveOnAndEnableNext() {
            Open(() => {
                Box(1).Text = "ABCDE";
                // Five characters in a box must move focus to the next box on their own.
                Assert.Same(Box(2), wizard.ActiveControl);
                Box(2).Text = "FGHIJ";
                Box(3).Text = "KLMNO";
                Box(4).Text = "PQRST";
                // Next stays disabled until every box is full, and cutting box 3 to three
                // characters must disable it again.
                Assert.False(Ui.Get<Button>(wizard, "btnNext").Enabled);
                Box(5).Text = "UVWXY";
                Assert.True(Ui.Get<Button>(wizard, "btnNext").Enabled);
                Box(3).Text = "KLM";
                Assert.False(Ui.Get<Button>(wizard, "btnNext").Enabled);
                Box(3).Text = "";
                // Backspace in the now empty box 3 is raised through its OnKeyDown by name, and
                // focus must go back to box 2.
                Ui.Raise(Box(3), "OnKeyDown", new KeyEventArgs(Keys.Back));
                Assert.Same(Box(2), wizard.ActiveControl);
                wizard.Close();
            });
        }

        [Fact]
        public void PastedKeyFillsAllFiveBoxes() {
            Open(() => {
                // The 29-character dashed key on the clipboard, pasted with Ctrl+V into box 1,
                // must be split over the five boxes with its dashes dropped.
                Clipboard.SetText("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");
                Ui.Raise(Box(1), "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXY", Box(1).Text + Box(2).Text + Box(3).Text + Box(4).Text + Box(5).Text);
                Assert.True(Ui.Get<Button>(wizard, "btnNext").Enabled);
                wizard.Close();
            });
        }

        [Fact]
        public void LicenceServerRefusesTheSerial() {
            // Three steps: type and press Next, then the message whose text must be resource
            // 60073, then the state left behind, which is still step 1 with no key under regKey.
            Open(() => { TypeSerial(wizard, "ABCDEFGHIJKLMNOPQRSTUVWXY"); ClickNext(); },
                () => Assert.Equal(Message("60073"), Ui.CloseMessage()),
                () => {
                    Assert.True(Ui.Get<Panel>(wizard, "Step1").Visible);
                    Assert.Null(Registry.CurrentUser.OpenSubKey(regKey));
                    wizard.Close();
                });
        }
    }
}
