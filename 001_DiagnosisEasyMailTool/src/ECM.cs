/*
 * Group 3 runs across two overrides that share mStep and mSuccessful. DiagnosisFiles starts the
 * group and resets the step count through its base call, then checks the shipped files and the
 * resource folder. DiagnosisCOMComponentRegist continues the same count and raises the group's
 * completion, so it relies on Diagnosis calling it after DiagnosisFiles. Group 1 reads the
 * add-in's LoadBehavior under the current user, repairs it, and when it was reset moves the Office
 * 11.0 and 12.0 DisabledItems keys aside. The registry repairs happen during the diagnosis itself.
 */
using System;
using Microsoft.Win32;

namespace DiagnosisEasyMailTool
{
    /// <summary>
    /// Diagnosis steps for ELMCombinePro, the Outlook add-in ELMCombineProOLAddin. It overrides the
    /// file, component-registration and add-in checks of EasyMail using the constants below.
    /// </summary>
    class ECM : EasyMail
    {
        #region Constant Definitions
        /// <summary>
        /// The files that the add-in's build ships, one progress step each.
        /// </summary>
        const string Files = "ELMCombineProOLAddin.dll;ZenmeNex.EasyLinkMail.Active.dll;System.Resources.Extensions.dll;Resources\\AppendEmail.png";
        const string COMFile = "Redemption.dll";
        const string COMFileClass = "Redemption.RDOSessionClass";
        const string NetFile = "ELMCombineProOLAddin.dll";
        const string NetFileClass = "ELMCombineProOLAddin.Connect";
        const string ResourceFolder = "zh-CN";
        const string ResourceNames = "ELMCombineProOLAddin.resources.dll";
        #endregion

        #region Check files, addin dlls, resource files and environment
        protected override void DiagnosisFiles()
        {
            // The maximum of 6 is the four names in Files, plus one resource folder, plus the
            // single COM step.
            OnStartRaise(6, Utils.GetMessage("Message_0015"));
            // This is set here and not in DiagnosisCOMComponentRegist, so group 3's completion
            // reports failures from both methods.
            mSuccessful = true;
            // The base call resets mStep to 0, so it must come before the first increment.
            base.DiagnosisFiles();

            string appPath = Utils.GetApplicationPath();
            string info = "";
            foreach (string fileName in Files.Split(';'))
            {
                mStep++;
                // Cleared for each file, so a missing file's text is not repeated on the next,
                // present file.
                info = "";
                if (!System.IO.File.Exists(appPath + "\\" + fileName))
                {
                    info = Utils.GetMessage("Message_0013").Replace("%", fileName);
                    mSuccessful = false;
                }
                OnProgressRaise(3, mStep, info);
            }

            // ResourceFolder holds no ';', so this loop runs once and takes one step.
            foreach (string resFolder in ResourceFolder.Split(';'))
            {
                mStep++;
                info = "";
                if (!System.IO.Directory.Exists(appPath + "\\" + resFolder))
                {
                    info = Utils.GetMessage("Message_0016");
                    mSuccessful = false;
                }
                else
                {
                    // Every resource name is checked within the folder's single step, and a
                    // missing one reports the same message as a missing folder.
                    foreach (string resource in ResourceNames.Split(';'))
                    {
                        if (!System.IO.File.Exists(appPath + "\\" + resFolder + "\\" + resource))
                        {
                            info = Utils.GetMessage("Message_0016");
                            mSuccessful = false;
                        }
                    }
                }
                OnProgressRaise(3, mStep, info);
            }
        }
        #endregion

        protected override void DiagnosisCOMComponentRegist()
        {
            base.DiagnosisCOMComponentRegist();

            string appPath = Utils.GetApplicationPath();
            string info = "";
            // After the 4 file steps and 1 folder step, this is step 6, which reaches the maximum
            // set in DiagnosisFiles.
            mStep++;
            // Tested through the interop assembly. On failure Redemption.dll is registered, but
            // the step is still reported as failed.
            if (!Utils.CheckIfComponmentRegistIsSuccessful(appPath + "\\Interop.Redemption.dll", COMFileClass))
            {
                RegistCOMComponment(appPath + "\\" + COMFile);
                info = Utils.GetMessage("Message_0014").Replace("%", COMFile);
                mSuccessful = false;
            }
            OnProgressRaise(3, mStep, info);
            // Group 3 completes here and not in DiagnosisFiles.
            OnCompletedRaise(mSuccessful, 3);
        }

        protected override void DiagnosisAddinItems()
        {
            // The maximum is 3 even when no reset occurs, because step 3 is reported only after a
            // reset.
            OnStartRaise(3, Utils.GetMessage("Message_0017"));
            OnProgressRaise(1, 1, "");

            // LoadBehavior 2 means the add-in is not loaded; a missing value counts as 2.
            string addinKey = "Software\\Microsoft\\Office\\Outlook\\Addins\\" + NetFileClass;
            // Only a value of 2, or no value, triggers a reset; for example 0 or 3 leaves the key
            // untouched.
            bool loadBehaviorReset = Utils.GetRegVal(Registry.CurrentUser, addinKey, "LoadBehavior", 2) == 2;
            string info = "";
            if (loadBehaviorReset)
            {
                // SetRegVal uses CreateSubKey, so it also creates the add-in key when it is
                // missing.
                Utils.SetRegVal(Registry.CurrentUser, addinKey, "LoadBehavior", 3);
                info = Utils.GetMessage("Message_0018").Replace("%", "ELMCombinePro");
            }
            OnProgressRaise(1, 2, info);

            bool disabledItemsFound = false;
            if (loadBehaviorReset)
            {
                info = "";
                string disabled1 = "Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems";
                string disabled2 = "Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems";
                // Either Office version's key is enough to trigger the move.
                disabledItemsFound = Utils.ExistsKey(Registry.CurrentUser, disabled1) || Utils.ExistsKey(Registry.CurrentUser, disabled2);
                if (disabledItemsFound)
                {
                    // Both renames run, and RenameRegKeyName does nothing for a key that does not
                    // exist.
                    RenameRegKeyName(Registry.CurrentUser, disabled1, disabled1 + ".old");
                    RenameRegKeyName(Registry.CurrentUser, disabled2, disabled2 + ".old");
                    info = Utils.GetMessage("Message_0019").Replace("%", "ELMCombinePro");
                }
                OnProgressRaise(1, 3, info);
            }
            // The group passes only when nothing was repaired. A reset alone, with no
            // DisabledItems keys, still reports failure.
            OnCompletedRaise(!disabledItemsFound && !loadBehaviorReset, 1);
        }

        /// <summary>
        /// Copies the key's values to newKey, then deletes the old tree.
        /// </summary>
        private void RenameRegKeyName(RegistryKey root, string oldKey, string newKey)
        {
            RegistryKey disabledItemKey = root.OpenSubKey(oldKey);
            if (disabledItemKey != null)
            {
                foreach (string name in disabledItemKey.GetValueNames())
                {
                    Utils.SetRegVal(root, newKey, name, disabledItemKey.GetValue(name));
                }
                // The handle is closed before the tree is deleted.
                disabledItemKey.Close();
                root.DeleteSubKeyTree(oldKey);
            }
        }
    }
}
