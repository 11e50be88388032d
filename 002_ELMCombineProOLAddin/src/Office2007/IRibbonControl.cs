/*
 * Declares the read-only COM view of a ribbon control, exposing Id, Context and Tag as getters
 * bound to fixed dispatch IDs.
 */
namespace ELMCombineProOLAddin.Office2007
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(0x1040), Guid("000C0395-0000-0000-C000-000000000046")]
    public interface IRibbonControl
    {
        [DispId(1)]
        string Id
        {
            [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Context arrives as a raw IDispatch object, so callers must cast or late-bind it
        /// themselves.
        /// </summary>
        [DispId(2)]
        object Context
        {
            [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// Tag comes back as a BSTR, marshalled into a managed string.
        /// </summary>
        [DispId(3)]
        string Tag
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
