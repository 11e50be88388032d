using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;

namespace DiagnosisEasyMailTool 
{
    /// <summary>
    /// Form resource manager
    /// You can call the GetString method in the static class Utils to get a message
    /// </summary>
    public class ComponentResourceManager : System.ComponentModel.ComponentResourceManager
    {
        /// <summary>
        /// language
        /// </summary>
        private CultureInfo cultureInfo;

        /// <summary>
        /// The culture is fixed here from Utils.culture. A later change does not affect this
        /// instance, and an unknown culture name makes the constructor throw.
        /// </summary>
        public ComponentResourceManager(Type form)
            : base(form)
        {
            cultureInfo = new System.Globalization.CultureInfo(Utils.culture);
        }

        /// <summary>
        /// Apply resourcess to sepcified ccontrol
        /// </summary>
        /// <param name="value"></param>
        /// <param name="objectname"></param>
        public void ApplyResources(object value, object objectname)
        {
            // Uses the stored culture rather than the current UI culture.
            this.ApplyResources(value, objectname.ToString(), cultureInfo);
        }

        /// <summary>
        /// Gets a resource object in the stored culture. Mono deserializes a ListViewGroup that
        /// holds no items without its item collection, so such a group is made again from its header.
        /// </summary>
        public new object GetObject(string name)
        {
            object value = base.GetObject(name, cultureInfo);
            ListViewGroup group = value as ListViewGroup;
            if (group != null && group.Items == null)
                return new ListViewGroup(group.Header, group.HeaderAlignment);
            return value;
        }
    }
}
