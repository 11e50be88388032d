/*
 * Lists the restrictions on where a task pane may dock, numbered zero through three.
 */
namespace ELMCombineProOLAddin.Office2007
{
    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3
    }
}
