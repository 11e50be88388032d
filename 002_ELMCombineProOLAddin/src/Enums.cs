/*
 * Holds ViewCombineMode, a two-value choice of Full or Condense, nested in Enums.
 */
namespace ELMCombineProOLAddin
{
    public class Enums
    {
        #region Enums
        public enum ViewCombineMode
        {
            Full,
            Condense
        }

        #endregion 
    }
}
