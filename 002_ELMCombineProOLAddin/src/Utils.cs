using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ELMCombineProOLAddin.Resources;

namespace ELMCombineProOLAddin
{
    /// <summary>
    /// Messages, errors and the add-in's folder.
    /// </summary>
    internal static class Utils
    {
        public static void ShowError(Exception ex)
        {
            MessageBox.Show(ex.Message, GetMessage("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A text of Resources/Resource in the Language option's culture; cultures without a
        /// translation fall back to English.
        /// </summary>
        public static string GetMessage(string key)
        {
            return Resource.ResourceManager.GetString(key, new CultureInfo(ELMCombinePro.PublicClass.GetCurrentCultureLanguage()));
        }

        /// <summary>The folder of the add-in's assembly.</summary>
        public static string GetApplicationPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }
}
