/*
 * Outlook loads this class as a COM add-in and drives it through OnConnection, which stores the
 * application and add-in objects and, when loaded after startup, runs the startup step itself.
 * Startup hooks the active explorer's Close event and Inspectors.NewInspector, then builds a menu
 * and a toolbar whose buttons share click handlers. Most clicks resync the thread culture and
 * activation state, then start one EmailsCombine operation, gated by the static EmailsCombine.end
 * flag. Each opened inspector gets a NewInspector wrapper kept in a dictionary by ID until its
 * close event removes it. Explorer close or a user disconnect runs UnInitHandler once to delete
 * the controls and release COM objects. The class also serves ribbon XML and images for the Office
 * 2007 ribbon.
 */
using System;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;
using ELMCombinePro;
using Redemption;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using ELMCombineProOLAddin.Properties;
using ZenmeNex.EasyLinkMail.Active;

namespace ELMCombineProOLAddin
{
    /// <summary>
    /// COM registration and Outlook find and create this class by this GUID and ProgId, so changing
    /// either breaks an existing registration.
    /// </summary>
    [Guid("4FE5238C-6481-43EA-9C5C-563207DDC170")]
    [ProgIdAttribute("ELMCombineProOLAddin.Connect")]
    public class Connect : IDTExtensibility2, Office2007.IRibbonExtensibility
    {
        #region Fields
        /// <summary>
        /// The COMAddIn passed to OnConnection; setting its Connect property to false from the
        /// options handler makes Outlook unload the add-in.
        /// </summary>
        private COMAddIn olAddInInstance;
        private Microsoft.Office.Interop.Outlook.Application olApplication;
        /// <summary>
        /// The explorer that was active at startup: its CommandBars host the menu and toolbar, and
        /// its CurrentFolder.StoreID is handed to every NewInspector.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.ExplorerClass olExplorer;
        /// <summary>
        /// Holds the operation most recently started by the view-all, append or combine click; the
        /// view-selected click uses a local instead. UnInitHandler clears it.
        /// </summary>
        private EmailsCombine emailsCombine;

        /// <summary>
        /// Top-level popup in the explorer's menu bar that parents every menu button and the nested
        /// view-thread popup.
        /// </summary>
        private CommandBarPopup menuEMC;
        private CommandBarButton menuViewCombineEmail;
        private CommandBarButton menuAppendEmailtoThread;
        private CommandBarButton menuOption;
        private CommandBarButton menuTellAFriend;
        private CommandBarButton menuProductActivation;
        private CommandBarPopup menuViewThread;
        private CommandBarButton menuViewThreadAll;
        private CommandBarButton menuViewThreadSelected;
        private CommandBarButton menuExportToExcel;
        private CommandBarButton menuBuy;
        private CommandBarButton menuHelp;
        private CommandBarButton menuAbout;
        /// <summary>
        /// Separate command bar whose popup repeats four of the menu actions, wired to the same
        /// click handlers as the menu buttons.
        /// </summary>
        private CommandBar toolBar;
        private CommandBarPopup toolBarEasyCombineMail;
        private CommandBarButton toolBarViewCombineEmail;
        private CommandBarButton toolBarAppendEmailtoThread;
        private CommandBarPopup toolBarViewThread;
        private CommandBarButton toolBarViewThreadAll;
        private CommandBarButton toolBarViewThreadSelected;
        private Microsoft.Office.Interop.Outlook.Inspectors inspectors;
        /// <summary>
        /// Created on the first NewInspector event and set to null by UnInitHandler; keys are
        /// NewInspector.ID values.
        /// </summary>
        private Dictionary<string, NewInspector> newInspectors;
        /// <summary>
        /// Set on the first UnInitHandler run and never reset, so teardown happens once per
        /// instance even when both a user disconnect and an explorer close reach it.
        /// </summary>
        private bool runningUnInitHandler = false;
        /// <summary>
        /// Cached result of PublicClass.CheckIsActived, refreshed by most click handlers and passed
        /// to each NewInspector and EmailsCombine call.
        /// </summary>
        private bool isActived;
        /// <summary>
        /// Filled only through the out parameter of PublicClass.TrailExpire in the append and
        /// combine clicks; until one of those runs it stays 0, and the other callers pass the last
        /// stored value.
        /// </summary>
        private int remainDays;
        /// <summary>
        /// Like remainDays, set only by the append and combine clicks; it is false until then.
        /// </summary>
        private bool isTrailExpire;

        #endregion Fields

        public Connect()
        {
        }

        #region  Interface  Implementation

        #region OnConnection

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                // Lets the WinForms dialogs the add-in opens draw with visual styles.
                System.Windows.Forms.Application.EnableVisualStyles();
                // If either host object is missing, the method returns with nothing hooked, so no
                // menu, toolbar or inspector handling is set up.
                this.olAddInInstance = addInInst as COMAddIn;
                if (this.olAddInInstance == null)
                    return;

                this.olApplication = application as Microsoft.Office.Interop.Outlook.Application;
                if (this.olApplication == null)
                    return;

                // Outlook calls OnStartupComplete only for add-ins loaded during its own startup,
                // so an add-in connected later has to run that step here.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup)
                    this.OnStartupComplete(ref custom);
            }
            catch (System.Exception ex)
            {
                // Errors are shown to the user instead of being passed back to Outlook.
                Utils.ShowError(ex);
            }

        }
        #endregion OnConnection

        #region OnDisconnection
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                // Only an explicit disconnect by the user triggers teardown here; when Outlook
                // itself shuts down, the explorer Close handler does it instead.
                if (disconnectMode == ext_DisconnectMode.ext_dm_UserClosed)
                    this.UnInitHandler();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }

        }
        #endregion OnDisconnection

        #region OnAddInsUpdate
        /// <summary>
        /// Required by IDTExtensibility2; no work is needed when other add-ins change.
        /// </summary>
        public void OnAddInsUpdate(ref Array custom)
        {

        }
        #endregion OnAddInsUpdate

        #region OnBeginShutdown
        /// <summary>
        /// Required by IDTExtensibility2; teardown happens in the explorer Close handler instead.
        /// </summary>
        public void OnBeginShutdown(ref Array custom)
        {

        }
        #endregion OnBeginShutdown

        #endregion  Interface  Implementation

        #region OnStartupComplete
        /// <summary>
        /// Needs olApplication from OnConnection and an active explorer, since both are used
        /// without a null check. Event hooks are set before AddMenu builds the controls.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
            olExplorer = olApplication.ActiveExplorer() as Microsoft.Office.Interop.Outlook.ExplorerClass;
            ((ExplorerEvents_10_Event)olExplorer).Close += new ExplorerEvents_10_CloseEventHandler(olExplorer_ExplorerEvents_Event_Close);
            // The collection is kept in a field so its wrapper, and with it the NewInspector
            // subscription, stays alive; UnInitHandler releases it.
            inspectors = olApplication.Inspectors;
            inspectors.NewInspector += new InspectorsEvents_NewInspectorEventHandler(inspectors_NewInspector);
            AddMenu();
        }
        #endregion 

        #region Add Menu on Outlook

        /// <summary>
        /// Matches the ribbon's context object against each open inspector by reference, returning
        /// that inspector or null when none matches or the collection is null.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Inspector FindOutlookInspector(object window)
        {
            if (olApplication.Inspectors != null)
            {
                foreach (Microsoft.Office.Interop.Outlook.Inspector inspector in olApplication.Inspectors)
                {
                    if (inspector == window)
                        return inspector;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the add-in's menu in the explorer's menu bar and its toolbar, hooks each click
        /// to its handler, labels them in the configured language and hides what activation makes
        /// needless.
        /// </summary>
        private void AddMenu()
        {
            CommandBars commandBars = olExplorer.CommandBars;
            // The final true is the Temporary argument, so Office does not keep this control after
            // Outlook closes; every control below is added the same way.
            menuEMC = (CommandBarPopup)commandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
            menuViewCombineEmail = AddButton(menuEMC.Controls, menuViewCombineEmail_Click);
            menuAppendEmailtoThread = AddButton(menuEMC.Controls, menuAppendEmailtoThread_Click);
            // Nested popup holding the two view-thread buttons, one for all threads and one for
            // the selection.
            menuViewThread = (CommandBarPopup)menuEMC.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
            menuViewThreadAll = AddButton(menuViewThread.Controls, menuViewThreadAll_Click);
            menuViewThreadSelected = AddButton(menuViewThread.Controls, menuViewThreadSelected_Click);
            menuOption = AddButton(menuEMC.Controls, menuOption_Click);
            menuTellAFriend = AddButton(menuEMC.Controls, menuTellAFriend_Click);
            menuProductActivation = AddButton(menuEMC.Controls, menuProductActivation_Click);
            menuBuy = AddButton(menuEMC.Controls, menuBuy_Click);
            menuExportToExcel = AddButton(menuEMC.Controls, menuExportToExcel_Click);
            menuHelp = AddButton(menuEMC.Controls, menuHelp_Click);
            menuAbout = AddButton(menuEMC.Controls, menuAbout_Click);

            // Arguments: name from resources, top docking, not a menu bar, temporary. The same
            // resource text becomes the popup caption below.
            toolBar = commandBars.Add(Utils.GetMessage("toolBarName"), MsoBarPosition.msoBarTop, false, true);
            toolBarEasyCombineMail = (CommandBarPopup)toolBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
            toolBarEasyCombineMail.Caption = Utils.GetMessage("toolBarName");
            // The toolbar buttons reuse the menu handlers, so both entry points behave the same
            // and share the same cached state.
            toolBarViewCombineEmail = AddButton(toolBarEasyCombineMail.Controls, menuViewCombineEmail_Click);
            toolBarAppendEmailtoThread = AddButton(toolBarEasyCombineMail.Controls, menuAppendEmailtoThread_Click);
            toolBarViewThread = (CommandBarPopup)toolBarEasyCombineMail.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
            toolBarViewThreadAll = AddButton(toolBarViewThread.Controls, menuViewThreadAll_Click);
            toolBarViewThreadSelected = AddButton(toolBarViewThread.Controls, menuViewThreadSelected_Click);
            // Made visible explicitly once all its controls are in place.
            toolBar.Visible = true;

            // Captions are set only after every control exists, because ReloadAddinMenuResource
            // writes to all of them.
            ReloadAddinMenuResource();
            // The activation check comes last because EnableMenuByActived writes to the activation
            // and buy buttons created above.
            isActived = PublicClass.CheckIsActived();
            EnableMenuByActived();
        }

        /// <summary>
        /// Adds a temporary button at the end of the given collection and subscribes the handler;
        /// callers store the result in fields, which keeps the wrapper and its Click subscription
        /// alive.
        /// </summary>
        private CommandBarButton AddButton(CommandBarControls controls, _CommandBarButtonEvents_ClickEventHandler click)
        {
            CommandBarButton button = (CommandBarButton)controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            button.Click += click;
            return button;
        }

        #region OnAppendClick
        /// <summary>
        /// Ribbon button callback: finds the inspector that owns the ribbon and, only when it shows
        /// a MailItem, builds a one-off NewInspector (last argument true, unlike the NewInspector
        /// event path) and appends that item by EntryID. The store ID comes from the folder
        /// selected in the explorer, not from the item. Unmatched contexts and non-mail items do
        /// nothing.
        /// </summary>
        public void OnAppendClick(ELMCombineProOLAddin.Office2007.IRibbonControl control)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.Inspector inspector = this.FindOutlookInspector(control.Context);
                if (inspector != null)
                {
                    MailItem mailItem = inspector.CurrentItem as MailItem;
                    if (mailItem != null)
                    {
                        NewInspector newInspector = new NewInspector(inspector, olExplorer.CurrentFolder.StoreID, isActived, remainDays, isTrailExpire, true);
                        newInspector.Append(mailItem.EntryID);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        #endregion OnAppendClick



        #endregion Add Menu on Outlook


        /// <summary>
        /// Reads the part of a version string before the first dot as a 16-bit integer: "12.0.4518"
        /// gives 12. Null, text such as "abc.1", or a part too large for Int16 all give 0, because
        /// the inner catch swallows the conversion error.
        /// </summary>
        private int GetExcelMajorVersion(string version)
        {
            int iMajorVersion;

            try
            {
                iMajorVersion = 0;
                if (version != null)
                {
                    try
                    {
                        iMajorVersion = Convert.ToInt16(version.Split('.')[0]);
                    }
                    catch { }
                }

                return iMajorVersion;
            }
            catch
            {
                throw;
            }
        }


        #region inspectors_NewInspector
        /// <summary>
        /// Wraps every inspector Outlook opens. If AddToolbar returns false the wrapper is dropped
        /// before any close subscription or registration. With a duplicate ID the first wrapper
        /// stays in the dictionary, though the new one is still subscribed.
        /// </summary>
        private void inspectors_NewInspector(Inspector Inspector)
        {
            if (newInspectors == null)
            {
                newInspectors = new Dictionary<string, NewInspector>();
            }
            NewInspector newInspector = new NewInspector(Inspector, olExplorer.CurrentFolder.StoreID, isActived, remainDays, isTrailExpire, false);
            if (!newInspector.AddToolbar())
            {
                return;
            }

            newInspector.CloseInspectorEventHandler += new EventHandler<CloseInspectorEventArg>(newInspector_CloseInspectorEventHandler);

            if (!newInspectors.ContainsKey(newInspector.ID))
            {
                newInspectors.Add(newInspector.ID, newInspector);
            }
        }
        #endregion inspectors_NewInspector

        #region newInspector_CloseInspectorEventHandler
        /// <summary>
        /// Calls RemoveToolbar on the registered wrapper and then drops its entry. An unknown ID
        /// makes the indexer throw, which the inner catch ignores, and Remove then returns false.
        /// Any other failure is swallowed too, so closing an inspector never surfaces an error.
        /// </summary>
        void newInspector_CloseInspectorEventHandler(object sender, CloseInspectorEventArg e)
        {
            try
            {
                if (newInspectors != null)
                {
                    try
                    {
                        newInspectors[e.ID].RemoveToolbar();
                    }
                    catch { }

                    newInspectors.Remove(e.ID);
                }
            }
            catch
            {
            }
        }
        #endregion newInspector_CloseInspectorEventHandler

        #region Outlook Explorer Events

        #region Event Close
        private void olExplorer_ExplorerEvents_Event_Close()
        {
            try
            {
                // Sets the shared exit flag before teardown so code reading
                // PublicClass.outlookExit sees it while the controls and objects are released.
                ELMCombinePro.PublicClass.outlookExit = true;
                // Runs before the releases below because it still deletes controls that belong to
                // this explorer's command bars.
                this.UnInitHandler();
                DisposeObject(olExplorer);
                DisposeObject(olApplication);
                DisposeObject(olAddInInstance);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        #endregion  Event Close
        #endregion 


        #region UnInitHandler
        /// <summary>
        /// Deletes controls from the inside out: toolbar buttons, the nested popup, the toolbar
        /// popup and then the toolbar itself, followed by the menu buttons, the view-thread popup
        /// and finally the top menu. Each deletion has its own try, so one failure does not stop
        /// the rest, and a field is nulled only after its delete succeeds.
        /// </summary>
        private void UnInitHandler()
        {
            try
            {
                // The flag is set before any work, so a second call returns at once even if the
                // first one failed partway.
                if (runningUnInitHandler)
                    return;
                else
                    runningUnInitHandler = true;

                if (toolBarViewCombineEmail != null)
                {
                    try
                    {
                        // The argument is the Temporary flag of CommandBarControl.Delete; every
                        // menu and toolbar control is deleted the same way.
                        toolBarViewCombineEmail.Delete(true);
                        toolBarViewCombineEmail = null;
                    }
                    catch
                    {
                    }
                }

                if (toolBarAppendEmailtoThread != null)
                {
                    try
                    {
                        toolBarAppendEmailtoThread.Delete(true);
                        toolBarAppendEmailtoThread = null;
                    }
                    catch 
                    {
                    }
                }

                if (toolBarViewThreadAll != null)
                {
                    try
                    {
                        toolBarViewThreadAll.Delete(true);
                        toolBarViewThreadAll = null;
                    }
                    catch
                    {
                    }
                }

                if (toolBarViewThreadSelected != null)
                {
                    try
                    {
                        toolBarViewThreadSelected.Delete(true);
                        toolBarViewThreadSelected = null;
                    }
                    catch
                    {
                    }
                }

                if (toolBarViewThread != null)
                {
                    try
                    {
                        toolBarViewThread.Delete(true);
                        toolBarViewThread = null;
                    }
                    catch 
                    {
                    }
                }

                if (toolBarEasyCombineMail != null)
                {
                    try
                    {
                        toolBarEasyCombineMail.Delete(true);
                        toolBarEasyCombineMail = null;
                    }
                    catch
                    {
                    }
                }

                if (toolBar != null)
                {
                    try
                    {
                        // CommandBar.Delete takes no arguments and removes the bar that the popup
                        // above lived on.
                        toolBar.Delete();
                        toolBar = null;
                    }
                    catch 
                    {
                    }
                }
                if (menuViewCombineEmail != null)
                {
                    try
                    {
                        menuViewCombineEmail.Delete(true);
                        menuViewCombineEmail = null;
                    }
                    catch
                    {
                    }
                }
                if (menuAppendEmailtoThread != null)
                {
                    try
                    {
                        menuAppendEmailtoThread.Delete(true);
                        menuAppendEmailtoThread = null;
                    }
                    catch
                    {
                    }
                }

                if (menuViewThreadAll != null)
                {
                    try
                    {
                        menuViewThreadAll.Delete(true);
                        menuViewThreadAll = null;
                    }
                    catch
                    {
                    }
                }
                if (menuViewThreadSelected != null)
                {
                    try
                    {
                        menuViewThreadSelected.Delete(true);
                        menuViewThreadSelected = null;
                    }
                    catch
                    {
                    }
                }

                if (menuViewThread != null)
                {
                    try
                    {
                        menuViewThread.Delete(true);
                        menuViewThread = null;
                    }
                    catch
                    {
                    }
                }

                if (menuOption != null)
                {
                    try
                    {
                        menuOption.Delete(true);
                        menuOption = null;
                    }
                    catch
                    {
                    }
                }

                if (menuTellAFriend != null)
                {
                    try
                    {
                        menuTellAFriend.Delete(true);
                        menuTellAFriend = null;
                    }
                    catch
                    {
                    }
                }

                if (menuBuy != null)
                {
                    try
                    {
                        menuBuy.Delete(true);
                        menuBuy = null;
                    }
                    catch 
                    {
                    }
                }

                if (menuProductActivation != null)
                {
                    try
                    {
                        menuProductActivation.Delete(true);
                        menuProductActivation = null;
                    }
                    catch
                    {
                    }
                }

                if (menuExportToExcel != null)
                {
                    try
                    {
                        menuExportToExcel.Delete(true);
                        menuExportToExcel = null;
                    }
                    catch 
                    {
                    }
                }

                if (menuHelp != null)
                {
                    try
                    {
                        menuHelp.Delete(true);
                        menuHelp = null;
                    }
                    catch
                    {
                    }
                }

                if (menuAbout != null)
                {
                    try
                    {
                        menuAbout.Delete(true);
                        menuAbout = null;
                    }
                    catch 
                    {
                    }
                }

                // The parent popup goes last, after all of its children have been removed one by
                // one.
                if (menuEMC != null)
                {
                    try
                    {
                        menuEMC.Delete(true);
                        menuEMC = null;
                    }
                    catch
                    {
                    }
                }

               
                try
                {
                    // After this release the inspectors field still points at the released
                    // wrapper, so nothing may use it again; the NewInspector subscription ends
                    // with it.
                    DisposeObject(inspectors);
                    try
                    {
                        // Clear only drops the entries; RemoveToolbar is not called on the
                        // remaining wrappers here.
                        if (newInspectors != null)
                            this.newInspectors.Clear();
                    }
                    catch { }
                    newInspectors = null;
                }
                catch
                {
                }
                emailsCombine = null;

            }
            catch (System.SystemException ex)
            {
                throw ex;
            }
            finally
            {
                // Forces a collection and waits for finalizers so runtime wrappers that are no
                // longer reachable give up their COM references now rather than at some later
                // collection.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion UnInitHandler


        #region DisposeObject
        /// <summary>
        /// Calls ReleaseComObject on a COM object until the count reaches zero, releasing every
        /// runtime reference to the object, not just one. Any other managed holder of the same
        /// object can no longer use it afterwards. Other objects are left alone.
        /// </summary>
        public static void DisposeObject(object obj)
        {
            // ReleaseComObject returns the count still left, so a wrapper whose count is 3 is
            // freed by calls returning 2, 1 and 0. Errors from either call propagate to the
            // caller.
            try
            {
                if (obj == null)
                    return;
                while (System.Runtime.InteropServices.Marshal.IsComObject(obj) && System.Runtime.InteropServices.Marshal.ReleaseComObject(obj) > 0) ;
            }
            catch
            {
                throw;
            }
            finally
            {
                obj = null;
            }
        }
        #endregion DisposeObject

        #region Menu Click

        /// <summary>
        /// Makes the click thread use the configured culture if it differs, so any form opened
        /// below uses the chosen language; the other handlers repeat this step.
        /// </summary>
        private void menuViewThreadSelected_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }
                // Activation is read again on every click; a positive result hides the activation
                // and buy items, but a negative one never shows them again.
                isActived = PublicClass.CheckIsActived();
                if (isActived)
                {
                    this.EnableMenuByActived();
                }

                // EmailsCombine.end works as a single-run gate: a click is ignored while it is
                // false, and it is cleared before the operation starts, so a second click is
                // ignored until the flag is set true again.
                if (!ELMCombinePro.EmailsCombine.end) return;
                ELMCombinePro.EmailsCombine.end = false;
                // Uses a local instance rather than the field and hands the explorer over so the
                // operation can read its selection.
                EmailsCombine emailsCombine = new EmailsCombine();
                emailsCombine.ViewRelatedThread(olExplorer, isActived, remainDays);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuViewThreadAll_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }

                isActived = PublicClass.CheckIsActived();
                if (isActived)
                {
                    this.EnableMenuByActived();
                }

                if (!ELMCombinePro.EmailsCombine.end) return;
                ELMCombinePro.EmailsCombine.end = false;
                this.emailsCombine = new EmailsCombine();
                // Both null arguments go straight to ViewAllThread; remainDays here is whatever an
                // append or combine click last stored, or 0.
                emailsCombine.ViewAllThread(null, null, isActived, remainDays);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuAppendEmailtoThread_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }

                isActived = PublicClass.CheckIsActived();
                // Only this handler and the combine handler refresh remainDays and isTrailExpire,
                // which every later operation and NewInspector then reuses.
                isTrailExpire = PublicClass.TrailExpire(out remainDays);

                if (isActived)
                {
                    this.EnableMenuByActived();
                }

                if (!ELMCombinePro.EmailsCombine.end) return;
                ELMCombinePro.EmailsCombine.end = false;
                this.emailsCombine = new EmailsCombine();
                // Works on the folder returned by PublicClass.GetWorkingFolder rather than the
                // explorer's current folder.
                emailsCombine.AppendEmail(PublicClass.GetWorkingFolder(), isActived, remainDays);

            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuExportToExcel_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {

            // Delegates straight to PublicClass, with no culture resync or activation check.
            PublicClass.OpenExportToExcelWebsite();
        }

        /// <summary>
        /// Passes the add-in DLL path, edition and registry key from settings to
        /// ActiveClass.ActiveProduct, then reads activation again and hides the activation and buy
        /// items on success.
        /// </summary>
        private void menuProductActivation_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // Joins the application path and the configured DLL name with a backslash, for
                // example "dir" and "name.dll" give "dir\name.dll".
                string addinDLL = Utils.GetApplicationPath() + "\\" + Settings.Default.productDLL; 
                string productEdition = Settings.Default.productEdition;
                string activeRegKey = Settings.Default.activeRegKey;

                ActiveClass.ActiveProduct(addinDLL, productEdition, activeRegKey);

                isActived= PublicClass.CheckIsActived();
                if (isActived)
                {
                    this.EnableMenuByActived();
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Same sequence as the append handler, but starts CombineEmail on the working folder.
        /// </summary>
        private void menuViewCombineEmail_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }

                isActived = PublicClass.CheckIsActived();
                isTrailExpire = PublicClass.TrailExpire(out remainDays);

                if (isActived)
                {
                    this.EnableMenuByActived();
                }

                if (!ELMCombinePro.EmailsCombine.end) return;
                ELMCombinePro.EmailsCombine.end = false;
                this.emailsCombine = new EmailsCombine();
                emailsCombine.CombineEmail(PublicClass.GetWorkingFolder(), isActived, remainDays);

            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Resyncs the culture before opening the about form so it shows the configured language.
        /// </summary>
        private void menuAbout_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }
                PublicClass.OpenAboutForm();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens help without a culture resync.
        /// </summary>
        private void menuHelp_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                PublicClass.OpenHelp();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Delegates to PublicClass.Buy without a culture resync or activation check.
        /// </summary>
        private void menuBuy_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                PublicClass.Buy();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuTellAFriend_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }
                // A new Redemption session is created on each click and logged on with an empty
                // profile name and password, no dialog and a new session, then passed to
                // TellAFriend.
                RDOSession rdoSession = new RDOSessionClass();
                rdoSession.Logon("", "", false, true);
                PublicClass.TellAFriend(rdoSession);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Shows the options dialog modally and disposes it. If the add-in status is now off,
        /// setting Connect to false asks Outlook to unload the add-in and nothing else runs. The
        /// culture read before the dialog is compared with the one after it, and captions reload
        /// only on a change, such as "en-US" before and "de-DE" after.
        /// </summary>
        private void menuOption_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = PublicClass.GetCurrentCultureLanguage();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture, StringComparison.OrdinalIgnoreCase))
                {
                    PublicClass.SetCurrentThreadCulture();
                }

                frmOptions fOption = new frmOptions();
                fOption.ShowDialog();
                fOption.Dispose();
                if (!PublicClass.GetAddinStatus())
                {
                    olAddInInstance.Connect = false;
                    return;
                }
                if (culture != PublicClass.GetCurrentCultureLanguage())
                {
                    ReloadAddinMenuResource();
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        #endregion Menu Click

        #region Private Methods
        /// <summary>
        /// Shows the activation and buy items only while not activated. Needs the buttons created
        /// by AddMenu; once UnInitHandler has nulled them this call throws.
        /// </summary>
        private void EnableMenuByActived()
        {
            menuProductActivation.Visible = !isActived;
            menuBuy.Visible = !isActived;
        }

        /// <summary>
        /// Sets each control's caption and tooltip from the resource message of the same key. The
        /// toolbar buttons reuse the menu keys, and the toolbar popup keeps the caption set in
        /// AddMenu because it is not refreshed here.
        /// </summary>
        private void ReloadAddinMenuResource()
        {
            menuEMC.Caption = Utils.GetMessage("menuEMC");
            menuViewCombineEmail.Caption = Utils.GetMessage("menuViewCombineEmail");
            menuViewCombineEmail.TooltipText = Utils.GetMessage("menuViewCombineEmail");
            menuAppendEmailtoThread.Caption = Utils.GetMessage("menuAppendEmailtoThread");
            menuAppendEmailtoThread.TooltipText = Utils.GetMessage("menuAppendEmailtoThread");
            menuViewThread.Caption = Utils.GetMessage("menuViewThread");
            menuViewThread.TooltipText = Utils.GetMessage("menuViewThread");
            menuViewThreadAll.Caption = Utils.GetMessage("menuViewThreadAll");
            menuViewThreadAll.TooltipText = Utils.GetMessage("menuViewThreadAll");
            menuViewThreadSelected.Caption = Utils.GetMessage("menuViewThreadSelected");
            menuViewThreadSelected.TooltipText = Utils.GetMessage("menuViewThreadSelected");
            menuOption.Caption = Utils.GetMessage("menuOption");
            menuOption.TooltipText = Utils.GetMessage("menuOption");
            menuTellAFriend.Caption = Utils.GetMessage("menuTellAFriend");
            menuTellAFriend.TooltipText = Utils.GetMessage("menuTellAFriend");
            menuBuy.Caption = Utils.GetMessage("menuBuy");
            menuBuy.TooltipText = Utils.GetMessage("menuBuy");
            menuProductActivation.Caption = Utils.GetMessage("menuProductActivation");
            menuProductActivation.TooltipText = Utils.GetMessage("menuProductActivation");
            menuHelp.Caption = Utils.GetMessage("menuHelp");
            menuHelp.TooltipText = Utils.GetMessage("menuHelp");
            menuExportToExcel.Caption = Utils.GetMessage("menuExportToExcel");
            menuExportToExcel.TooltipText = Utils.GetMessage("menuExportToExcel");
            menuAbout.Caption = Utils.GetMessage("menuAbout");
            menuAbout.TooltipText = Utils.GetMessage("menuAbout");
            // Uses the "toolBar" key, while the bar's name at creation came from "toolBarName".
            toolBar.NameLocal = Utils.GetMessage("toolBar");
            toolBarViewCombineEmail.Caption = Utils.GetMessage("menuViewCombineEmail");
            toolBarViewCombineEmail.TooltipText = Utils.GetMessage("menuViewCombineEmail");
            toolBarAppendEmailtoThread.Caption = Utils.GetMessage("menuAppendEmailtoThread");
            toolBarAppendEmailtoThread.TooltipText = Utils.GetMessage("menuAppendEmailtoThread");
            toolBarViewThread.Caption = Utils.GetMessage("menuViewThread");
            toolBarViewThread.TooltipText = Utils.GetMessage("menuViewThread");
            toolBarViewThreadAll.Caption = Utils.GetMessage("menuViewThreadAll");
            toolBarViewThreadAll.TooltipText = Utils.GetMessage("menuViewThreadAll");
            toolBarViewThreadSelected.Caption = Utils.GetMessage("menuViewThreadSelected");
            toolBarViewThreadSelected.TooltipText = Utils.GetMessage("menuViewThreadSelected");
        }

        #endregion Private Methods

        #region IRibbonExtensibility Member

        /// <summary>
        /// Office calls this with each ribbon ID. IDs containing "Microsoft.Outlook.Mail" in any
        /// case, such as "Microsoft.Outlook.Mail.Read", get the RibbonX resource with {0} and {1}
        /// filled by plain Replace, so any other braces in the XML stay untouched. The culture is
        /// set first so both messages come out in the configured language. Any other ribbon, such
        /// as "Microsoft.Outlook.Appointment", gets an empty string.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            if (ribbonID.IndexOf("Microsoft.Outlook.Mail", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                PublicClass.SetCurrentThreadCulture();
                return ELMCombineProOLAddin.Properties.Resources.RibbonX.
                                            Replace("{0}", Utils.GetMessage("ribbonMenuAppendEmailtoThread")).
                                            Replace("{1}", Utils.GetMessage("conversationTab"));
            }
            else
                return "";
        }

        /// <summary>
        /// Loads the named file from the Resources folder beside the add-in assembly, creating a
        /// new Bitmap on each call; a missing file makes the constructor throw.
        /// </summary>
        public object OnLoadImages(string imageId)
        {

            return new Bitmap(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Resources", imageId));
        }

        #endregion
    }
}
