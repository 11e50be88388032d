/*
 * Declares the COM interface through which the host creates custom task panes, so managed code can
 * call the host's factory directly.
 */
namespace ELMCombineProOLAddin.Office2007
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(4288), Guid("000C033D-0000-0000-C000-000000000046")]
    public interface ICTPFactory
    {
        /// <summary>
        /// CreateCTP takes a control ID and a title; CTPParentWindow is marked Optional and is
        /// passed as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CustomTaskPane CreateCTP([MarshalAs(UnmanagedType.BStr), In] string CTPAxID, [MarshalAs(UnmanagedType.BStr), In] string CTPTitle, [MarshalAs(UnmanagedType.Struct), In, Optional] object CTPParentWindow);
    }
}
