// Stand-in for the Outlook program itself: a main window over a mailbox on disk that loads a COM
// add-in the way Outlook does for one enabled while it runs. It holds none of the add-in's logic.
// Start: Stubs.exe MAILBOX-FOLDER [ADD-IN.dll]
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Stubs {
    public static class OutlookHost {
        [STAThread]
        public static int Main(string[] args) {
            if (args.Length < 1 || !System.IO.Directory.Exists(args[0])) {
                Console.Error.WriteLine("usage: Stubs.exe MAILBOX-FOLDER [ADD-IN.dll]");
                return 2;
            }
            System.Windows.Forms.Application.EnableVisualStyles();
            Outlook.Application application = Start(args[0]);
            if (args.Length > 1) LoadAddIns(application, args[1]);
            System.Windows.Forms.Application.Run(application.ActiveExplorer().Window);
            return 0;
        }

        /// <summary>Opens the mailbox; its main window is the active explorer.</summary>
        public static Outlook.Application Start(string mailbox) {
            Outlook.Application application = new Outlook.Application(System.IO.Path.GetFullPath(mailbox));
            Outlook.Application.Running = application;
            application.ActiveExplorer().Window.FormClosed += delegate {
                Outlook.Application.Running = null;
            };
            return application;
        }

        /// <summary>
        /// Creates each class of the assembly that has a ProgId, unless its LoadBehavior under
        /// HKCU\Software\Microsoft\Office\Outlook\Addins is present and not 3, and connects it.
        /// Closing the main window disconnects it.
        /// </summary>
        public static void LoadAddIns(Outlook.Application application, string assemblyFile) {
            foreach (Type type in Assembly.LoadFrom(assemblyFile).GetTypes()) {
                ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                if (progId == null || !typeof(IDTExtensibility2).IsAssignableFrom(type)) continue;
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Outlook\Addins\" + progId.Value)) {
                    object loadBehavior = key == null ? null : key.GetValue("LoadBehavior");
                    if (loadBehavior != null && Convert.ToInt32(loadBehavior) != 3) continue;
                }
                IDTExtensibility2 addin = (IDTExtensibility2)Activator.CreateInstance(type);
                Array custom = new object[0];
                bool connected = true;
                Action disconnect = delegate {
                    if (!connected) return;
                    connected = false;
                    application.AddIns.Remove(addin);
                    addin.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
                };
                COMAddIn comAddIn = new COMAddIn(disconnect);
                application.AddIns.Add(addin);
                addin.OnConnection(application, ext_ConnectMode.ext_cm_AfterStartup, comAddIn, ref custom);
                application.ActiveExplorer().Window.FormClosed += delegate {
                    if (!connected) return;
                    connected = false;
                    addin.OnBeginShutdown(ref custom);
                    addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                };
            }
        }

        /// <summary>
        /// Asks each add-in with a ribbon for the window's custom UI and shows its buttons on a bar
        /// named after their tab: the label, the image from the loadImage callback and, on a click,
        /// the onAction callback with a control whose Context is the inspector.
        /// </summary>
        internal static void AddRibbons(Outlook.Application application, Outlook.Inspector inspector, string ribbonId) {
            foreach (object addin in application.AddIns) {
                Type ribbon = addin.GetType().GetInterface("IRibbonExtensibility");
                if (ribbon == null) continue;
                string xml = (string)ribbon.GetMethod("GetCustomUI").Invoke(addin, new object[] { ribbonId });
                if (string.IsNullOrEmpty(xml)) continue;
                XElement customUI = XElement.Parse(xml);
                string loadImage = (string)customUI.Attribute("loadImage");
                foreach (XElement tab in customUI.Descendants(customUI.Name.Namespace + "tab")) {
                    ToolStrip bar = new ToolStrip { Dock = DockStyle.Top };
                    bar.Items.Add(new ToolStripLabel((string)tab.Attribute("label") + ":"));
                    foreach (XElement button in tab.Descendants(customUI.Name.Namespace + "button")) {
                        ToolStripButton item = new ToolStripButton((string)button.Attribute("label"));
                        string image = (string)button.Attribute("image");
                        if (loadImage != null && image != null) {
                            item.Image = addin.GetType().GetMethod(loadImage).Invoke(addin, new object[] { image }) as Image;
                            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        string id = (string)button.Attribute("id"), tag = (string)button.Attribute("tag");
                        MethodInfo onAction = addin.GetType().GetMethod((string)button.Attribute("onAction"));
                        item.Click += delegate {
                            Type controlType = onAction.GetParameters()[0].ParameterType;
                            object control = new RibbonControl(controlType, id, tag, inspector).GetTransparentProxy();
                            onAction.Invoke(addin, new object[] { control });
                        };
                        bar.Items.Add(item);
                    }
                    inspector.Window.Controls.Add(bar);
                }
            }
        }

        /// <summary>
        /// The control handed to a ribbon callback, made for the add-in's own IRibbonControl type.
        /// </summary>
        private class RibbonControl : RealProxy {
            private readonly string id, tag;
            private readonly object context;

            public RibbonControl(Type controlType, string id, string tag, object context) : base(controlType) {
                this.id = id;
                this.tag = tag;
                this.context = context;
            }

            public override IMessage Invoke(IMessage msg) {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object value = call.MethodName == "get_Context" ? context : call.MethodName == "get_Tag" ? (object)tag : id;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
