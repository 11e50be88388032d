namespace ELMCombineProOLAddin.Office2007
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The task pane that ICTPFactory creates.
    /// </summary>
    [ComImport, Guid("000C033B-0000-0000-C000-000000000046")]
    public interface CustomTaskPane : _CustomTaskPane
    {
    }
}
