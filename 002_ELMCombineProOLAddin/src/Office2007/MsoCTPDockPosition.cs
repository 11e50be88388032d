/*
 * Enumerates task pane dock positions; members sit out of numeric order, but only each explicit
 * value crosses to COM.
 */
namespace ELMCombineProOLAddin.Office2007
{
    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4,
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionTop = 1
    }
}
