/*
 * Declares the COM interface through which the host asks for ribbon definitions: GetCustomUI takes
 * a ribbon ID and returns the custom UI as a string.
 */
namespace ELMCombineProOLAddin.Office2007
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(0x1040), Guid("000C0396-0000-0000-C000-000000000046")]
    public interface IRibbonExtensibility
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([MarshalAs(UnmanagedType.BStr), In] string RibbonID);
    }
}
