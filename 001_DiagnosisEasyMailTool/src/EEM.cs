/*
 * Checks and repairs one product's installation. DiagnosisFiles confirms that each listed program
 * file and satellite resource file exists under the application folder.
 * DiagnosisCOMComponentRegist checks a COM class registration, registers the native library again
 * when the check fails, and runs Install.bat. DiagnosisAddinItems re-enables the Outlook add-in's
 * LoadBehavior and moves Office's DisabledItems keys aside. mStep and mSuccessful are shared with
 * the EasyMail base class; mSuccessful is reset only in DiagnosisFiles, so the COM check's
 * completion result also carries failures recorded there since that reset.
 */
using System;
using Microsoft.Win32;
using DiagnosisEasyMailTool.Properties;

namespace DiagnosisEasyMailTool
{
    class EEM : EasyMail
    {
        #region Constant Definitions

        /// <summary>
        /// Semicolon-separated names, each expected directly under the application folder; each
        /// entry costs one progress step in DiagnosisFiles.
        /// </summary>
        const string Files = "EMEOLAddin.dll;EMEClassLibrary.dll;EasyLinkMail_Export_Pro.exe;EMELib.dll;EMEOLAddin.dll.config;Interop.EMELib.dll;EMEActivetion.exe;EMEActivetion.exe.config;Microsoft.Office.Interop.Excel.dll;EMEResources.reg;PSTaskDialog.dll;EasyLinkMail_Export_Pro.reg";
        const string COMFile = "EMELib.dll";
        /// <summary>
        /// Passed together with Interop.EMELib.dll to Utils.CheckIfComponmentRegistIsSuccessful.
        /// </summary>
        const string COMFileClass = "EMELib.CEMEApiClass";
        const string NetFile = "EMEOLAddin.dll";
        /// <summary>
        /// Names the key under Outlook\Addins whose LoadBehavior DiagnosisAddinItems reads and
        /// writes.
        /// </summary>
        const string NetFileClass = "EMEOLAddin.Connect";
        const string RegisterFiles = "EMEResources.reg;EasyLinkMail_Export_Pro.reg";

        const string ResourceFolder = "zh-CHS";
        const string ResourceNames = "EMEClassLibrary.resources.dll;EMEOLAddin.resources.dll";
        #endregion

        public EEM()
            : base()
        {
        }

        #region Check files, addin dlls, resource files and environment
        protected override void DiagnosisFiles()
        {
            OnStartRaise(23, Utils.GetMessage("Message_0015"));
            // Reset before the base checks so a failure from an earlier run does not carry over;
            // later checks only ever set it to false.
            mSuccessful = true;

            //** Call baseclass CheckFiles 
            base.DiagnosisFiles();

            string appPath = Utils.GetApplicationPath();
            string[] fileNames = Files.Split(';');
            string info = "";

            //** Check if necessary files are exist
            foreach (string fileName in fileNames)
            {
                // mStep continues from wherever the base checks left it, so progress values count
                // up across the base class and this one.
                mStep++;
                info = "";
                //** Check if the file is not appeared fill the info and set mSuccessful as false
                if (!System.IO.File.Exists(appPath + "\\" + fileName))
                {
                    info = Utils.GetMessage("Message_0013").Replace("%", fileName);
                    mSuccessful = false;
                }
                OnProgressRaise(3, mStep, info);
            }

            string[] resourceFolders = ResourceFolder.Split(';');
            string[] resources ;
            // One step per folder. A missing folder and a missing resource file give the same
            // Message_0016, and several missing files still give one message.
            foreach (string resFolder in resourceFolders)
            {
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
            }
            // Raised once after the folder loop, so it carries only the last folder's info; with
            // the single folder configured here, that is the only folder's result.
            OnProgressRaise(3, mStep , info);
        }
        #endregion

        /// <summary>
        /// Diagnosis componment regist information
        /// </summary>
        protected override void DiagnosisCOMComponentRegist()
        {
            
            base.DiagnosisCOMComponentRegist();

            string appPath = Utils.GetApplicationPath();
            string info = "";

            mStep++;
            // When the check fails, the native EMELib.dll is registered again, but the step still
            // counts as a failure for this run.
            if (!Utils.CheckIfComponmentRegistIsSuccessful(appPath + "\\Interop.EMELib.dll", COMFileClass))
            {
                RegistCOMComponment(appPath + "\\EMELib.dll");
                info = Utils.GetMessage("Message_0014").Replace("%", COMFile);
                mSuccessful = false;
            }
            OnProgressRaise(3, mStep, info);

            info = "";
            mStep++;
            // The script's outcome is not inspected, so this step always reports empty info.
            RegistNetComponment(appPath + "\\Install.bat");
            OnProgressRaise(3, mStep, info);

            // Completes group 3, the same group the file checks report into, using mSuccessful as
            // both left it.
            OnCompletedRaise(mSuccessful, 3);
        }

        /// <summary>
        /// Diagnosis Addin information
        /// </summary>
        protected override void DiagnosisAddinItems()
        {
            OnStartRaise(3, Utils.GetMessage("Message_0017"));
            OnProgressRaise(1, 1, "");

            bool loadBehaviorReset = false;

            // LoadBehavior 2 means the addin is not loaded;  Get addin key by classid
            string addinKey = "Software\\Microsoft\\Office\\Outlook\\Addins\\" + NetFileClass;
            // A missing LoadBehavior value reads as the default 2, so it is treated like an
            // unloaded add-in and rewritten; any other value leaves the key unchanged.
            if (Utils.GetRegVal(Microsoft.Win32.Registry.CurrentUser, addinKey, "LoadBehavior", 2) == 2 )
            {
                loadBehaviorReset = true;
            }
            string info = "";
            if (loadBehaviorReset)
            {
                // Set the LoadBehavior to 3
                Utils.SetRegVal(Microsoft.Win32.Registry.CurrentUser, addinKey, "LoadBehavior", 3);
                info = Utils.GetMessage("Message_0018").Replace("%", "EasyExportMail");
            }
            OnProgressRaise(1, 2, info);

            // **** Check CurrentUser disable item
            info = "";
            bool disabledItemsFound = false;
            // The disabled-item lists are examined only after the add-in had to be re-enabled, so
            // step 3 is reported only in that case.
            if (loadBehaviorReset)
            {
                string disabled1 = "Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems";
                string disabled2 = "Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems";

                // Find the diabled item
                if (Utils.ExistsKey(Microsoft.Win32.Registry.CurrentUser, disabled1) || Utils.ExistsKey (Microsoft.Win32.Registry.CurrentUser ,disabled2 ) )
                {
                    disabledItemsFound = true;
                }
                if (disabledItemsFound)
                {
                    // Both keys are moved whenever either one exists; RenameRegKeyName does
                    // nothing for a key that is absent.
                    RenameRegKeyName(Microsoft.Win32.Registry.CurrentUser, disabled1, disabled1 + ".old");
                    RenameRegKeyName(Microsoft.Win32.Registry.CurrentUser, disabled2, disabled2 + ".old");
                    info = Utils.GetMessage("Message_0019").Replace("%", "EasyExportMail");
                }
                OnProgressRaise(1, 3, info);
            }

            // disabledItemsFound can only be true when loadBehaviorReset is true. The group shows
            // success only when nothing had to be repaired.
            OnCompletedRaise(!disabledItemsFound && !loadBehaviorReset, 1);

        }

        /// <summary>
        /// Rename reg key name
        /// </summary>
        /// <param name="root"></param>
        /// <param name="oldKey"></param>
        /// <param name="newKey"></param>
        private void RenameRegKeyName(Microsoft.Win32.RegistryKey root, string oldKey, string newKey)
        {
            // Copies each value of oldKey into newKey, then deletes oldKey together with all its
            // subkeys, whose contents are not copied. For example,
            // ...\12.0\Outlook\Resiliency\DisabledItems becomes ...\DisabledItems.old. When oldKey
            // is missing, nothing changes.
            Microsoft.Win32.RegistryKey disabledItemKey = root.OpenSubKey(oldKey);
            if (disabledItemKey != null)
            {
                string[] names = disabledItemKey.GetValueNames();
                foreach (string name in names)
                {
                    object val =  disabledItemKey.GetValue(name);
                    Utils.SetRegVal(root, newKey, name, val );
                }
                // The handle is closed before DeleteSubKeyTree removes the key it points to.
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
                // Quoting keeps a path that contains spaces as a single file name.
                proc.StartInfo.FileName = "\"" + fileName + "\"";
                proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                proc.StartInfo.CreateNoWindow = true;
                proc.Start();
                // Blocks until the script exits, so the next progress event is raised only after
                // it finishes.
                proc.WaitForExit();
                proc.Close();
            }
        }
    }
}
