using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;

namespace DiagnosisEasyMailTool {
    /// <summary>
    /// Culture, messages, registry and component helpers of the diagnosis.
    /// </summary>
    internal static class Utils {
        /// <summary>
        /// The culture name of the forms and messages, set by frmDiagnosis from the product's
        /// Language value.
        /// </summary>
        public static string culture = "en-us";

        private static readonly ResourceManager messages = new ResourceManager("DiagnosisEasyMailTool.Message", typeof(Utils).Assembly);

        public static string GetMessage(string name) {
            return messages.GetString(name, new CultureInfo(culture));
        }

        public static string GetApplicationPath() {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        public static string GetRegVal(RegistryKey root, string key, string name, string defaultValue) {
            return Convert.ToString(GetRegVal(root, key, name, (object)defaultValue));
        }

        public static int GetRegVal(RegistryKey root, string key, string name, int defaultValue) {
            return Convert.ToInt32(GetRegVal(root, key, name, (object)defaultValue));
        }

        private static object GetRegVal(RegistryKey root, string key, string name, object defaultValue) {
            using (RegistryKey regKey = root.OpenSubKey(key)) {
                return regKey == null ? defaultValue : regKey.GetValue(name, defaultValue);
            }
        }

        public static void SetRegVal(RegistryKey root, string key, string name, object value) {
            using (RegistryKey regKey = root.CreateSubKey(key)) {
                regKey.SetValue(name, value);
            }
        }

        public static bool ExistsKey(RegistryKey root, string key) {
            using (RegistryKey regKey = root.OpenSubKey(key)) {
                return regKey != null;
            }
        }

        /// <summary>
        /// True when the interop assembly loads and the class in it can be created, so the COM
        /// component behind it is registered.
        /// </summary>
        public static bool CheckIfComponmentRegistIsSuccessful(string interopDll, string className) {
            try {
                return Assembly.LoadFrom(interopDll).CreateInstance(className) != null;
            } catch {
                return false;
            }
        }
    }
}
