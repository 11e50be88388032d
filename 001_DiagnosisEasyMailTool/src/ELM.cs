/*
 * Runs the EasyLinkMail diagnosis steps on top of the EasyMail base checks, reporting each step
 * through OnProgressRaise with a group index and the running mStep counter. DiagnosisFiles resets
 * mSuccessful, runs the base checks, then verifies the installed files, MD5.dll and the resource
 * folders. DiagnosisCOMComponentRegist continues group 3: it re-registers components, runs
 * Install.bat and raises the group's completion. DiagnosisAddinItems repairs the Outlook add-in's
 * LoadBehavior and moves Outlook's disabled-items keys aside.
 */
namespace DiagnosisEasyMailTool {
    internal class ELM : EasyMail {
        #region Constant Defines
        /// <summary>
        /// Semicolon-separated names checked relative to the application path; there are 15
        /// entries, so the loop below adds 15 to mStep.
        /// </summary>
        private const string Files = "Chinese_ELMResources.reg;ELMResources.reg;EasyLinkMail.reg;EasyLinkMailConfig.exe;ELMActivation.exe;ELMActivation.exe.config;Interop.MD5Lib.dll;Interop.SbmLib.dll;ZenmeNex.EasyLinkMail.Base.dll;ZenmeNex.EasyLinkMail.Business.dll;ZenmeNex.EasyLinkMail.Business.dll.config;OutlookEasyLinkMailAddin.dll;ResetOutlook.exe;SbmLib.dll;ElMOption.ico";
        private const string COMFile = "SbmLib.dll";
        private const string COMFileClass = "SbmLib.CSbmApiClass";
        private const string NetFile = "OutlookEasyLinkMailAddin.dll";
        private const string NetFileClass = "OutlookEasyLinkMailAddin.Connect";
        private const string RegisterFiles = "Chinese_ELMResources.reg;EasyLinkMail.reg;ELMResources.reg";
        /// <summary>
        /// Each of these subfolders of the application path must exist and hold every name in
        /// ResourceNames.
        /// </summary>
        private const string ResourceFolder = "en;zh-CHS;zh-CN";
        private const string ResourceNames = "ZenmeNex.EasyLinkMail.Active.resources.dll";
        #endregion

        #region Protected Method
        protected override void DiagnosisFiles() {
            OnStartRaise(28,Utils.GetMessage("Message_0015"));
            // Reset before the base call so failures from the base checks and from the later group
            // 3 steps all accumulate into one result.
            mSuccessful = true;

            //基类检查
            base.DiagnosisFiles();

            string sPath = Utils.GetApplicationPath();
            //检查注册文件
            string sFile;
            string[] sFiles = Files.Split(';');
            string sInformation = "";
            foreach (string s in sFiles) {
                mStep++;
                // Cleared for each file so a step reports only its own missing file; an empty
                // string marks a passing step.
                sInformation = "";
                sFile = sPath + "\\" + s;
                if (!System.IO.File.Exists(sFile)) {
                    // The % placeholder is replaced with the bare file name, for example
                    // SbmLib.dll, not the full path.
                    sInformation = Utils.GetMessage("Message_0013").Replace("%",s);
                    mSuccessful = false;
                }
                OnProgressRaise(3,mStep,sInformation);
            }

            //检查EasyLinkMailConfig.exe依赖文件是否存在
            sInformation = "";
            mStep++;
            // Looked up in the Windows system folder rather than the application path; a missing
            // MD5.dll is reported but leaves mSuccessful unchanged.
            if (!System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\MD5.dll")) {
                sInformation = Utils.GetMessage("Message_0013").Replace("%", "MD5.dll");
            }
            OnProgressRaise(3,mStep, sInformation);

            //检查资源文件
            string[] sResourceFolder = ResourceFolder.Split(';');
            // One step per folder, so DiagnosisFiles adds 19 steps in all: 15 files, MD5.dll and 3
            // folders.
            foreach (string s in sResourceFolder) {
                mStep++;
                sInformation = "";
                if (!System.IO.Directory.Exists(sPath + "\\" + s)) {
                    sInformation = Utils.GetMessage("Message_0016");
                    mSuccessful = false;
                } else {
                    string[] sResources = ResourceNames.Split(';');
                    foreach (string sResource in sResources) {
                        // Any missing resource sets the same message, and later names do not clear
                        // it, so one missing file fails the folder's step.
                        if (!System.IO.File.Exists(sPath + "\\" + s + "\\" + sResource)) {
                            sInformation = Utils.GetMessage("Message_0016");
                            mSuccessful = false;
                        }
                    }//Foreach
                }
                OnProgressRaise(3, mStep, sInformation);
            }//Foreach
        }

        #region 是否注册组件可用性
        protected override void DiagnosisCOMComponentRegist() {
            //基类检查
            base.DiagnosisCOMComponentRegist();
            string sPath = Utils.GetApplicationPath();
            string sInformation = "";
            //检查SbmLib.dll是否注册
            mStep++;
            // The check goes through the interop assembly and the class name; on failure the
            // component is registered again, yet the step still counts as failed.
            if (!Utils.CheckIfComponmentRegistIsSuccessful(sPath + "\\Interop.SbmLib.dll", COMFileClass)) {
                RegistCOMComponment(sPath + "\\SbmLib.dll");
                sInformation = Utils.GetMessage("Message_0014").Replace("%", COMFile);
                mSuccessful = false;
            }
            OnProgressRaise(3, mStep, sInformation);

            //部分系统在注册OutlookEasyLinkMailAddin.dll时，RegistAsmUtil.RegistAssembly返回false，故增加强制注册
            sInformation = "";
            mStep++;
            // Runs every time and its outcome is not checked, so this step always reports an empty
            // message.
            RegistNetComponment(sPath + "\\Install.bat");
            OnProgressRaise(3, mStep, sInformation);

            //检查MD5Lib.dll是否注册
            sInformation = "";
            mStep++;
            if (!Utils.CheckIfComponmentRegistIsSuccessful(sPath + "\\Interop.MD5Lib.dll", "MD5Lib.MD5_ObjectClass")) {
                RegistCOMComponment(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\MD5.dll");
                sInformation = Utils.GetMessage("Message_0014").Replace("%", "MD5.dll");
                mSuccessful = false;
            }
            OnProgressRaise(3,mStep, sInformation);
            // Group 3 is completed only here; DiagnosisFiles in this class raises no completion,
            // so its file results reach the user through this mSuccessful.
            OnCompletedRaise(mSuccessful,3);
        }
        #endregion

        #region AddinItems
        protected override void DiagnosisAddinItems() {
            OnStartRaise(3,Utils.GetMessage("Message_0017"));
            OnProgressRaise(1, 1, "");
            bool bCleared = false;
            string sKey = "Software\\Microsoft\\Office\\Outlook\\Addins\\OutlookEasyLinkMailAddin.Connect";
            //如果LoadBehavior的值为"2”，则应该把LoadBehavior的值设为“3“
            if (Utils.GetRegVal(Microsoft.Win32.Registry.CurrentUser, sKey, "LoadBehavior", 2) == 2) {
                bCleared = true;
            }

            string sInformation = "";
            if (bCleared) {
                Utils.SetRegVal(Microsoft.Win32.Registry.CurrentUser,sKey, "LoadBehavior",3);
                sInformation = Utils.GetMessage("Message_0018").Replace("%", "EasyLinkMail");
            }
            OnProgressRaise(1, 2, sInformation);

            bool bDisabledItem = false;
            if (bCleared) {
                string sKey11 = "Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems";
                string sKey12 = "Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems";
                if (Utils.ExistsKey(Microsoft.Win32.Registry.CurrentUser, sKey11) ||
                    Utils.ExistsKey(Microsoft.Win32.Registry.CurrentUser, sKey12)) {
                    bDisabledItem = true;
                }

                sInformation = "";
                if (bDisabledItem) {
                    RenameRegKeyName(Microsoft.Win32.Registry.CurrentUser, sKey11, sKey11 + ".old");
                    RenameRegKeyName(Microsoft.Win32.Registry.CurrentUser, sKey12, sKey12 + ".old");
                    sInformation = Utils.GetMessage("Message_0019").Replace("%", "EasyLinkMail");
                }
                OnProgressRaise(1, 3, sInformation);
            }

            // Success means nothing needed repair: a reset LoadBehavior or a moved DisabledItems
            // key marks the group as failed, even though it was fixed.
            OnCompletedRaise(!bDisabledItem && !bCleared, 1);
        }
        #endregion
        #endregion

        #region Private Method
        /// <summary>
        /// Copies each value directly under oldKey into newKey through Utils.SetRegVal, then
        /// deletes oldKey with its subtree; a missing key is left alone.
        /// </summary>
        private void RenameRegKeyName(Microsoft.Win32.RegistryKey root, string oldKey, string newKey) {
            Microsoft.Win32.RegistryKey ok = root.OpenSubKey(oldKey);
            if (ok != null) {
                //重命名
                string[] names = ok.GetValueNames();
                object val;
                foreach (string name in names) {
                    val = ok.GetValue(name);
                    Utils.SetRegVal(root, newKey, name, val);
                }
                ok.Close();
                //删除旧的key
                root.DeleteSubKeyTree(oldKey);
            }
        }

        /// <summary>注册.net组件</summary>
        private void RegistNetComponment(string fileName) {
            // A missing file is skipped; otherwise it runs with its path quoted, hidden, and the
            // call blocks until it exits.
            if (System.IO.File.Exists(fileName)) {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = "\"" + fileName + "\"";
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                p.WaitForExit();
                p.Close();
            }
        }
        #endregion
    }
}
