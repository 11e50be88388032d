// Stand-in for WMI (System.Management), which Mono does not implement. Only the class
// Win32_NetworkAdapterConfiguration is served, built from this machine's network interfaces.
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace System.Management {
    public class ManagementClass {
        private readonly string className;

        public ManagementClass(string path) {
            className = path;
        }

        public ManagementObjectCollection GetInstances() {
            if (className != "Win32_NetworkAdapterConfiguration")
                throw new NotSupportedException(className);
            List<ManagementObject> adapters = new List<ManagementObject>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()) {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                ManagementObject adapter = new ManagementObject();
                adapter.properties["MacAddress"] = mac.Length == 0 ? null : BitConverter.ToString(mac).Replace('-', ':');
                adapter.properties["IPEnabled"] = nic.OperationalStatus == OperationalStatus.Up
                    && nic.GetIPProperties().UnicastAddresses.Count > 0;
                adapters.Add(adapter);
            }
            return new ManagementObjectCollection(adapters);
        }
    }

    public class ManagementObject {
        /// <summary>
        /// Only MacAddress and IPEnabled are filled in, so the indexer throws KeyNotFoundException
        /// for any other name. In WMI, by contrast, each instance carries the class's full set of
        /// properties.
        /// </summary>
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName] {
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items) {
            this.items = items;
        }

        public IEnumerator GetEnumerator() {
            return items.GetEnumerator();
        }
    }
}
