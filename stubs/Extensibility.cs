// Stand-in for the COM add-in interface of Office hosts (Extensibility): this machine has no COM.
// The stand-in Outlook (OutlookHost.cs) calls these on the add-in it loads.
using System;

namespace Extensibility {
    public enum ext_ConnectMode {
        ext_cm_AfterStartup = 0
    }

    public enum ext_DisconnectMode {
        ext_dm_HostShutdown = 0,
        ext_dm_UserClosed = 1
    }

    public interface IDTExtensibility2 {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}
