/*
 * Checks and repairs the EasyMailTrimmer installation in three groups of work driven by the
 * EasyMail base class. DiagnosisFiles confirms that the listed files exist under the application
 * folder, that MD5.dll exists in the system folder, and that each of two resource folders holds
 * its resource assemblies. DiagnosisCOMComponentRegist checks two COM registrations, registering
 * the matching library again on failure, and runs Install.bat in between. DiagnosisAddinItems
 * re-enables the Outlook add-in and moves Office's DisabledItems keys aside. mStep and mSuccessful
 * come from the base class; mSuccessful is reset only in DiagnosisFiles, so the COM group's
 * completion also reflects file failures recorded since that reset.
 */
using System;
using Microsoft.Win32;
using DiagnosisEasyMailTool.Properties;

namespace DiagnosisEasyMailTool
{
    class EMT : EasyMail
    {
        #region Constant Definitions

        /// <summary>
        /// Sixteen semicolon-separated names, each looked up directly under the application folder
        /// at one progress step apiece.
        /// </summary>
        const string Files = "EasyMailTrimmer.dll;EasyMailTrimmerOLAddin.dll;EasyMailTrimmerOLAddin.dll.config;EasyMailTrimmerOptions.exe;DevComponents.DotNetBar2.dll;EMTActivate.exe;EMTActivate.exe.config;EMTreg.reg;EMTResources.reg;Interop.EMTLib.dll;Interop.MD5Lib.dll;ZenmeNex.EasyLinkMail.Active.dll;ZenmeNex.EasyLinkMail.Active.dll.config;ZenmeNex.EasyLinkMail.Active.XmlSerializers.dll;EasyMailTrimmerCategoryClean.exe;EasyMailTrimmerCategoryGen.exe";
        const string COMFile = "EMTLib.dll";
        const string COMFileClass = "EMTLib.CEMTApiClass";
        const string NetFile = "EasyMailTrimmerOLAddin.dll";
        /// <summary>
        /// Forms the Outlook\Addins registry key name used in DiagnosisAddinItems.
        /// </summary>
        const string NetFileClass = "EasyMailTrimmerOLAddin.Connect";
        const string RegisterFiles = "EMTreg.reg;EMTResources.reg";

        /// <summary>
        /// Two culture folders; each must contain every name in ResourceNames.
        /// </summary>
        const string ResourceFolder = "zh-CHS;zh-CHT";
        const string ResourceNames = "EasyMailTrimmer.resources.dll;EasyMailTrimmerOLAddin.resources.dll;ZenmeNex.EasyLinkMail.Active.resources.dll";
        #endregion

        public EMT()
            : base()
        {
        }

        #region Check files, addin dlls, resource files and environment
        protected override void DiagnosisFiles()
        {
            OnStartRaise(25, Utils.GetMessage("Message_0015"));
            // Reset before the base checks run; every check after this point can only set it to
            // false.
            mSuccessful = true;

            //** Call baseclass CheckFiles 
            base.DiagnosisFiles();

            string appPath = Utils.GetApplicationPath();
            string[] fileNames = Files.Split(';');
            string info = "";

            //** Check if necessary files are exist
            foreach (string fileName in fileNames)
            {
                // Continues the step count left by the base class, so progress values are
                // cumulative.
                mStep++;
                info = "";
                //** Check if the file is not appeared fill the info and set mSuccessful as false
                if (!System.IO.File.Exists(appPath + "\\" + fileName))
                {
                    info = Utils.GetMessage("Message_0013").Replace("%" , fileName );
                    mSuccessful = false;
                }
                OnProgressRaise(3, mStep, info);
            }
            
            //** check information about MD5
            info = "";
            mStep++;
            // The system folder is resolved at run time instead of the application folder. A
            // missing MD5.dll adds a Message_0013 line but leaves mSuccessful unchanged.
            if (!System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\MD5.dll"))
                info = Utils.GetMessage("Message_0013").Replace("%", "MD5.dll");
            OnProgressRaise(3, mStep, info);


            string[] resourceFolders = ResourceFolder.Split(';');
            string[] resources;
            foreach (string resFolder in resourceFolders)
            {
                // One step per folder, so the two folders add two steps. A missing folder or any
                // missing resource file inside it gives one Message_0016 for that folder.
                mStep++;
                info = "";
                //** Check if resource folder os exist
                if (!System.IO.Directory.Exists(appPath + "\\" + resFolder))
                {
                    info = Utils.GetMessage("Message_0016");
                    mSuccessful = false;
                }
                else
                {
                    // * Check if resource file name is exist
                    resources = ResourceNames.Split(';');
                    foreach (string resource in resources)
                    {
                        if (!System.IO.File.Exists(appPath + "\\" + resFolder + "\\" + resource))
                        {
                            info = Utils.GetMessage("Message_0016");
                            mSuccessful = false;
                        }
                    }
                }
                // Reported inside the loop, so each folder's result reaches the list separately.
                OnProgressRaise(3, mStep, info);
            }
        }
        #endregion

        protected override void DiagnosisCOMComponentRegist()
        {
            // Runs first so its steps and any failure it records come before these three steps.
            base.DiagnosisCOMComponentRegist();

            string appPath = Utils.GetApplicationPath();
            string info = "";

            mStep++;
            // The registration is judged through the interop assembly and class name. On failure
            // the native library is registered again, yet the step still counts as a failure.
            if (!Utils.CheckIfComponmentRegistIsSuccessful(appPath + "\\Interop.EMTLib.dll", COMFileClass))
            {
                RegistCOMComponment(appPath + "\\" + COMFile);
                info = Utils.GetMessage("Message_0014").Replace("%", COMFile);
                mSuccessful = false;
            }
            OnProgressRaise(3, mStep, info);

            info = "";
            mStep++;
            // Install.bat runs if it exists, and this step reports empty info whatever the script
            // does.
            RegistNetComponment(appPath + "\\Install.bat");
            OnProgressRaise(3, mStep, info);

            info = "";
            mStep++;
            if (!Utils.CheckIfComponmentRegistIsSuccessful(appPath + "\\Interop.MD5Lib.dll", "MD5Lib.MD5_ObjectClass"))
            {
                // MD5.dll is registered from the system folder, the same place DiagnosisFiles
                // looks for it.
                RegistCOMComponment(Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\MD5.dll");
                info = Utils.GetMessage("Message_0014").Replace("%", "MD5.dll");
                mSuccessful = false;
            }
            OnProgressRaise(3, mStep, info);

            // Group 3 completes with mSuccessful carrying failures from both the file checks and
            // the COM checks.
            OnCompletedRaise(mSuccessful, 3);
        }

        protected override void DiagnosisAddinItems()
        {
            OnStartRaise(3, Utils.GetMessage("Message_0017"));
            OnProgressRaise(1, 1, "");

            bool loadBehaviorReset = false;

            // LoadBehavior 2 means the addin is not loaded;  Get addin key by classid
            string addinKey = "Software\\Microsoft\\Office\\Outlook\\Addins\\" + NetFileClass;
            // A missing LoadBehavior value reads as 2 and is rewritten to 3 like an explicit 2;
            // any other value is left untouched and reports empty info.
            if (Utils.GetRegVal(Microsoft.Win32.Registry.CurrentUser, addinKey, "LoadBehavior", 2) == 2 )
            {
                loadBehaviorReset = true;
            }
            string info = "";
            if (loadBehaviorReset)
            {
                // Set the LoadBehavior to 3
                Utils.SetRegVal(Microsoft.Win32.Registry.CurrentUser, addinKey, "LoadBehavior", 3);
                info = Utils.GetMessage("Message_0018").Replace("%", "EasyMailTrimmer");
            }
            OnProgressRaise(1, 2, info);

            // **** Check CurrentUser disable item
            info = "";
            bool disabledItemsFound = false;
            // DisabledItems is examined only when the add-in had just been re-enabled, so step 3
            // appears only then.
            if (loadBehaviorReset)
            {
                string disabled1 = "Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems";
                string disabled2 = "Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems";

                // Find the diabled item
                if (Utils.ExistsKey(Microsoft.Win32.Registry.CurrentUser, disabled1) || Utils.ExistsKey (Microsoft.Win32.Registry.CurrentUser ,disabled2))
                {
                    disabledItemsFound = true;
                }
                if (disabledItemsFound)
                {
                    // Both Office versions' keys are moved whenever either one exists;
                    // RenameRegKeyName ignores a key that is absent.
                    RenameRegKeyName(Microsoft.Win32.Registry.CurrentUser, disabled1, disabled1 + ".old");
                    RenameRegKeyName(Microsoft.Win32.Registry.CurrentUser, disabled2, disabled2 + ".old");
                    info = Utils.GetMessage("Message_0019").Replace("%", "EasyMailTrimmer");
                }
                OnProgressRaise(1, 3, info);
            }

            // disabledItemsFound implies loadBehaviorReset, so success means no repair was needed.
            OnCompletedRaise(!disabledItemsFound && !loadBehaviorReset, 1);

        }

        private void RenameRegKeyName(Microsoft.Win32.RegistryKey root, string oldKey, string newKey)
        {
            // Copies oldKey's values, but not its subkeys, into newKey through Utils.SetRegVal,
            // then deletes the whole oldKey tree; for example DisabledItems becomes
            // DisabledItems.old. A missing oldKey changes nothing.
            Microsoft.Win32.RegistryKey disabledItemKey = root.OpenSubKey(oldKey);
            if (disabledItemKey != null)
            {
                string[] names = disabledItemKey.GetValueNames();
                foreach (string name in names)
                {
                    object val = disabledItemKey.GetValue(name);
                    Utils.SetRegVal(root, newKey, name, val);
                }
                // Closed before DeleteSubKeyTree so the open handle is released before its key is
                // deleted.
                disabledItemKey.Close();
                root.DeleteSubKeyTree(oldKey);
            }
        }

        /// <summary>
        /// Regist Netcomponment
        /// </summary>
        /// <param name="fileName"></param>
        private void RegistNetComponment(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                // Quotes keep a path with spaces as one file name.
                proc.StartInfo.FileName = "\"" + fileName + "\"";
                proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
                // Waits for the script to finish before the caller raises the next progress event.
                proc.WaitForExit();
                proc.Close();
            }
        }
    }
}
