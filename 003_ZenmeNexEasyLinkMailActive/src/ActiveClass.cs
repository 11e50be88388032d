namespace ZenmeNex.EasyLinkMail.Active {
    /// <summary>
    /// Entry point of the activation library for the products that use it.
    /// </summary>
    public class ActiveClass {
        /// <summary>
        /// Shows the activation wizard, or a message when the product is already active.
        /// </summary>
        public static void ActiveProduct(string productDLL, string productEdition, string activeRegKey) {
            frmActiveMain frm = new frmActiveMain(productDLL, productEdition, activeRegKey);
            frm.ShowActivation();
        }

        /// <summary>
        /// True when the product is activated on this computer.
        /// </summary>
        public static bool IsActive(string productDLL, string productEdition, string activeRegKey) {
            using (frmActiveMain frm = new frmActiveMain(productDLL, productEdition, activeRegKey)) {
                return frm.CheckIsActive();
            }
        }
    }
}
