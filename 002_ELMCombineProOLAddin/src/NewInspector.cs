using System;
using ELMCombinePro;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace ELMCombineProOLAddin
{
    /// <summary>
    /// An opened mail window: its Append Email to Thread toolbar, and the append itself, which the
    /// ribbon's button calls too.
    /// </summary>
    class NewInspector
    {
        private readonly Inspector inspector;
        private readonly string storeID;
        private bool isActived;
        private int remainDays;
        private bool isTrailExpire;
        private readonly bool isRibbon;
        private CommandBar toolBar;
        private CommandBarButton toolBarAppendEmailtoThread;

        public event EventHandler<CloseInspectorEventArg> CloseInspectorEventHandler;

        public NewInspector(Inspector inspector, string storeID, bool isActived, int remainDays, bool isTrailExpire, bool isRibbon)
        {
            this.inspector = inspector;
            this.storeID = storeID;
            this.isActived = isActived;
            this.remainDays = remainDays;
            this.isTrailExpire = isTrailExpire;
            this.isRibbon = isRibbon;
            MailItem mail = inspector.CurrentItem as MailItem;
            ID = mail == null ? "" : mail.EntryID;
        }

        /// <summary>The open item's EntryID.</summary>
        public string ID { get; private set; }

        /// <summary>
        /// Adds the toolbar and watches for the window to close; false when the item is not a mail.
        /// </summary>
        public bool AddToolbar()
        {
            if (!(inspector.CurrentItem is MailItem)) return false;
            toolBar = inspector.CommandBars.Add(Utils.GetMessage("toolBarName"), MsoBarPosition.msoBarTop, false, true);
            toolBarAppendEmailtoThread = (CommandBarButton)toolBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            toolBarAppendEmailtoThread.Caption = Utils.GetMessage("menuAppendEmailtoThread");
            toolBarAppendEmailtoThread.TooltipText = Utils.GetMessage("menuAppendEmailtoThread");
            toolBarAppendEmailtoThread.Click += delegate(CommandBarButton Ctrl, ref bool CancelDefault) { Append(ID); };
            ((InspectorEvents_10_Event)inspector).Close += delegate
            {
                if (CloseInspectorEventHandler != null) CloseInspectorEventHandler(this, new CloseInspectorEventArg(ID));
            };
            return true;
        }

        public void RemoveToolbar()
        {
            if (toolBar != null) toolBar.Delete();
            toolBar = null;
        }

        /// <summary>
        /// The mail joins the thread of the first mail selected in the explorer. Refused when the
        /// product is not activated and no trial day remains.
        /// </summary>
        public void Append(string entryID)
        {
            try
            {
                isActived = PublicClass.CheckIsActived();
                isTrailExpire = PublicClass.TrailExpire(out remainDays);
                if (!EmailsCombine.Licensed(isActived, remainDays)) return;
                MailItem thread = EmailsCombine.SelectedMail(inspector.Application.ActiveExplorer());
                if (thread == null) return;
                MailItem mail = (MailItem)inspector.Application.Session.GetItemFromID(entryID, storeID);
                if (mail != thread) EmailsCombine.JoinThread(thread, mail);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
