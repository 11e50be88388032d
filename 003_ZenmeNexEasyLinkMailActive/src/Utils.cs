using System;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZenmeNex.EasyLinkMail.Active {
    /// <summary>
    /// Messages, registry and hashing shared by the activation forms.
    /// </summary>
    internal static class Utils {
        private static readonly ResourceManager messages = new ResourceManager("ZenmeNex.EasyLinkMail.Active.Message", typeof(Utils).Assembly);

        /// <summary>
        /// A message of the library's own resource, in the current UI culture.
        /// </summary>
        public static string GetMessage(string id) {
            return messages.GetString(id);
        }

        public static void ShowError(Exception ex) {
            MessageBox.Show(ex.Message, GetMessage("60099"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The value as text, or defaultValue when the key or the value is missing.
        /// </summary>
        public static string GetStrRegVal(RegistryKey root, string key, string name, string defaultValue) {
            using (RegistryKey regKey = root.OpenSubKey(key)) {
                if (regKey == null) return defaultValue;
                return regKey.GetValue(name, defaultValue).ToString();
            }
        }

        public static void SetRegVal(RegistryKey root, string key, string name, object value) {
            using (RegistryKey regKey = root.CreateSubKey(key)) {
                regKey.SetValue(name, value);
            }
        }

        /// <summary>
        /// The MD5 of the text's UTF-8 bytes, as 32 upper-case hex digits.
        /// </summary>
        public static string GetMD5(string text) {
            using (MD5 md5 = MD5.Create()) {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }
    }
}
