using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ELMCombineProOLAddin;
using ELMCombineProOLAddin.Properties;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Redemption;
using ZenmeNex.EasyLinkMail.Active;

namespace ELMCombinePro
{
    /// <summary>
    /// State and commands shared by the add-in's menus: culture, licence, trial, web pages.
    /// </summary>
    public class PublicClass
    {
        /// <summary>Set when the main explorer closes, that is when Outlook exits.</summary>
        public static bool outlookExit = false;

        private const int TrialDays = 30;
        internal const string AddinKey = @"Software\Microsoft\Office\Outlook\Addins\ELMCombineProOLAddin.Connect";

        internal static string GetOption(string name, string defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Settings.Default.activeRegKey))
            {
                return key == null ? defaultValue : Convert.ToString(key.GetValue(name, defaultValue));
            }
        }

        internal static void SetOption(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Settings.Default.activeRegKey))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>The Language option, "en-us" when it is not set.</summary>
        public static string GetCurrentCultureLanguage()
        {
            return GetOption("Language", "en-us");
        }

        public static void SetCurrentThreadCulture()
        {
            CultureInfo culture = new CultureInfo(GetCurrentCultureLanguage());
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>The activation library's own check for this product.</summary>
        public static bool CheckIsActived()
        {
            return ActiveClass.IsActive(Utils.GetApplicationPath() + "\\" + Settings.Default.productDLL, Settings.Default.productEdition, Settings.Default.activeRegKey);
        }

        /// <summary>
        /// A 30-day trial from the first use, 30 days longer after the first delay serial and 60
        /// after the second. True when no day remains.
        /// </summary>
        public static bool TrailExpire(out int remainDays)
        {
            string firstUse = GetOption("FirstUseDate", "");
            if (firstUse.Length == 0)
            {
                firstUse = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                SetOption("FirstUseDate", firstUse);
            }
            int days = TrialDays;
            if (GetOption("ExpiredDateDelay1", "0") == "1") days += 30;
            if (GetOption("ExpiredDateDelay2", "0") == "1") days += 60;
            int used = (DateTime.Today - DateTime.ParseExact(firstUse, "yyyy-MM-dd", CultureInfo.InvariantCulture)).Days;
            remainDays = Math.Max(0, days - used);
            return remainDays == 0;
        }

        /// <summary>The combined email's mode option.</summary>
        public static Enums.ViewCombineMode GetCombineMode()
        {
            return GetOption("CombineMode", "Full") == "Condense" ? Enums.ViewCombineMode.Condense : Enums.ViewCombineMode.Full;
        }

        /// <summary>
        /// The explorer's current folder when it holds mail; otherwise the user is asked to pick
        /// one, and null.
        /// </summary>
        public static MAPIFolder GetWorkingFolder()
        {
            MAPIFolder folder = new Microsoft.Office.Interop.Outlook.Application().ActiveExplorer().CurrentFolder;
            if (folder != null)
            {
                foreach (object item in folder.Items)
                {
                    if (item is MailItem) return folder;
                }
            }
            MessageBox.Show(Utils.GetMessage("messageSelectFolder"), Utils.GetMessage("Prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return null;
        }

        private static void OpenPage(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        public static void OpenExportToExcelWebsite()
        {
            OpenPage(Settings.Default.exportToExcelURL);
        }

        public static void OpenHelp()
        {
            OpenPage(Settings.Default.helpURL);
        }

        public static void Buy()
        {
            OpenPage(Utils.GetMessage("buyURL"));
        }

        /// <summary>The product's name and version, and whether it is activated or how long the trial lasts.</summary>
        public static void OpenAboutForm()
        {
            int remainDays;
            TrailExpire(out remainDays);
            string state = CheckIsActived() ? Utils.GetMessage("messageActivated") : Utils.GetMessage("messageTrialDays").Replace("{0}", remainDays.ToString());
            string version = typeof(PublicClass).Assembly.GetName().Version.ToString();
            MessageBox.Show(Utils.GetMessage("messageAbout").Replace("{0}", version).Replace("{1}", state), Utils.GetMessage("menuAbout"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>A draft that recommends the product, shown to the user to address and send.</summary>
        public static void TellAFriend(RDOSession rdoSession)
        {
            RDOMail mail = rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts).Items.Add("IPM.Note");
            mail.Subject = Utils.GetMessage("messageTellAFriendSubject");
            mail.HTMLBody = Utils.GetMessage("messageTellAFriendBody");
            mail.Display(false);
        }

        /// <summary>The add-in's enabled option: its LoadBehavior is 3, or not set.</summary>
        public static bool GetAddinStatus()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AddinKey))
            {
                return key == null || Convert.ToInt32(key.GetValue("LoadBehavior", 3)) == 3;
            }
        }
    }
}
