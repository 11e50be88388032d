namespace ELMCombineProOLAddin.Properties
{
    /// <summary>
    /// The add-in's non-localized resources.
    /// </summary>
    internal class Resources
    {
        private static readonly global::System.Resources.ResourceManager resourceMan = new global::System.Resources.ResourceManager("ELMCombineProOLAddin.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// The mail ribbon's custom UI: {0} is the button's label, {1} the tab's.
        /// </summary>
        internal static string RibbonX
        {
            get { return resourceMan.GetString("RibbonX"); }
        }
    }
}
