// Stand-in for Office's command bars and add-in object (Microsoft.Office.Core): this machine has no
// Office. Each command bar is drawn as a real Windows Forms menu bar or toolbar of its window, and a
// click on a button raises the button's Click.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Core {
    public enum MsoControlType {
        msoControlButton = 1,
        msoControlPopup = 10
    }

    public enum MsoBarPosition {
        msoBarTop = 1
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    /// <summary>
    /// The command bars of one window: the menu bar first, then the toolbars, stacked at its top.
    /// </summary>
    public class CommandBars {
        private readonly List<CommandBar> bars = new List<CommandBar>();
        private readonly Control host;

        internal CommandBars(Control host, bool menuBar) {
            this.host = host;
            if (menuBar) Add("Menu Bar", MsoBarPosition.msoBarTop, true, true);
        }

        public CommandBar this[object index] {
            get {
                if (index is int) return bars[(int)index - 1];
                return bars.Find(bar => bar.Name == (string)index);
            }
        }

        public int Count {
            get { return bars.Count; }
        }

        public CommandBar ActiveMenuBar {
            get { return bars.Find(bar => bar.Strip is MenuStrip); }
        }

        /// <summary>
        /// Position and Temporary are ignored here: every bar is docked at the top, and nothing
        /// outlives the window. Office places the bar at the position given.
        /// </summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary) {
            ToolStrip strip = MenuBar is bool && (bool)MenuBar ? new MenuStrip() : new ToolStrip();
            strip.Dock = DockStyle.Top;
            CommandBar bar = new CommandBar(this, strip, Name as string ?? "");
            bars.Add(bar);
            host.Controls.Add(strip);
            strip.SendToBack();
            if (bars.Count > 1) bars[0].Strip.SendToBack();
            return bar;
        }

        internal void Remove(CommandBar bar) {
            bars.Remove(bar);
            host.Controls.Remove(bar.Strip);
        }
    }

    public class CommandBar {
        private readonly CommandBars owner;
        internal readonly ToolStrip Strip;

        internal CommandBar(CommandBars owner, ToolStrip strip, string name) {
            this.owner = owner;
            Strip = strip;
            Name = name;
            NameLocal = name;
            Controls = new CommandBarControls(strip.Items, strip is MenuStrip);
        }

        public string Name { get; private set; }

        public string NameLocal {
            get { return Strip.Text; }
            set { Strip.Text = value; }
        }

        public bool Visible {
            get { return Strip.Visible; }
            set { Strip.Visible = value; }
        }

        public CommandBarControls Controls { get; private set; }

        public void Delete() {
            owner.Remove(this);
        }
    }

    /// <summary>
    /// The controls of a bar or of a popup. In a menu they are menu items; on a toolbar, buttons.
    /// </summary>
    public class CommandBarControls {
        private readonly ToolStripItemCollection items;
        private readonly bool menu;
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        internal CommandBarControls(ToolStripItemCollection items, bool menu) {
            this.items = items;
            this.menu = menu;
        }

        public int Count {
            get { return controls.Count; }
        }

        public CommandBarControl this[object index] {
            get {
                if (index is int) return controls[(int)index - 1];
                return controls.Find(control => control.Caption == (string)index);
            }
        }

        /// <summary>
        /// Id, Parameter and Temporary are ignored, so a built-in control cannot be copied by its
        /// Id as Office allows. In a menu every control, popup or button, becomes a plain menu
        /// item.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary) {
            bool popup = Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup;
            ToolStripItem item;
            if (menu) item = new ToolStripMenuItem();
            else if (popup) item = new ToolStripDropDownButton();
            else item = new ToolStripButton();
            CommandBarControl control = popup ? (CommandBarControl)new CommandBarPopup(this, item) : new CommandBarButton(this, item);
            int position = Before is int ? (int)Before - 1 : controls.Count;
            controls.Insert(position, control);
            items.Insert(position, item);
            return control;
        }

        internal void Remove(CommandBarControl control) {
            controls.Remove(control);
            items.Remove(control.Item);
        }
    }

    public class CommandBarControl {
        private readonly CommandBarControls owner;
        internal readonly ToolStripItem Item;

        internal CommandBarControl(CommandBarControls owner, ToolStripItem item) {
            this.owner = owner;
            Item = item;
        }

        public string Caption {
            get { return Item.Text; }
            set { Item.Text = value; }
        }

        public string TooltipText {
            get { return Item.ToolTipText; }
            set { Item.ToolTipText = value; }
        }

        public bool Visible {
            get { return Item.Available; }
            set { Item.Available = value; }
        }

        public void Delete(object Temporary) {
            owner.Remove(this);
        }

        public virtual void Execute() {
            Item.PerformClick();
        }
    }

    public class CommandBarButton : CommandBarControl {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        internal CommandBarButton(CommandBarControls owner, ToolStripItem item) : base(owner, item) {
            item.Click += delegate {
                bool cancelDefault = false;
                // CancelDefault starts as false, and its value after the handlers run is ignored,
                // since this button has no default action to cancel.
                if (Click != null) Click(this, ref cancelDefault);
            };
        }
    }

    public class CommandBarPopup : CommandBarControl {
        internal CommandBarPopup(CommandBarControls owner, ToolStripItem item) : base(owner, item) {
            Controls = new CommandBarControls(((ToolStripDropDownItem)item).DropDownItems, true);
        }

        public CommandBarControls Controls { get; private set; }
    }

    /// <summary>
    /// The add-in as the host lists it. Setting Connect to false unloads it.
    /// </summary>
    public class COMAddIn {
        private readonly Action disconnect;
        private bool connected = true;

        internal COMAddIn(Action disconnect) {
            this.disconnect = disconnect;
        }

        public bool Connect {
            get { return connected; }
            set {
                // Only a change from connected to not connected acts. Setting Connect to true
                // again does nothing here, unlike Office, which loads the add-in again.
                if (connected && !value) {
                    connected = false;
                    disconnect();
                }
            }
        }
    }
}
