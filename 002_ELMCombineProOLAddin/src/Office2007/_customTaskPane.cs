/*
 * Declares the COM interface for one custom task pane, exposing only Title, Visible,
 * ContentControl, Width and DockPosition. Calls go through the vtable in declaration order, so
 * placeholder methods pad the slots of members left out, keeping each declared accessor at its
 * native position.
 */
namespace ELMCombineProOLAddin.Office2007
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// DefaultMember makes Title the default member, matching its DispId of 0.
    /// </summary>
    [ComImport, Guid("000C033B-0000-0000-C000-000000000046"), TypeLibType(4288), DefaultMember("Title")]
    public interface _CustomTaskPane
    {
        [DispId(0)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Holds two vtable slots between Title's getter and Visible, so Visible's accessors line
        /// up with the native layout.
        /// </summary>
        [SpecialName]
        void _VtblGap1_2();
        [DispId(3)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
            [param: In]
            set;
        }
        /// <summary>
        /// ContentControl is read-only here and arrives as IDispatch, so it must be cast to the
        /// expected control type.
        /// </summary>
        [DispId(4)]
        object ContentControl
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// Reserves the two slots of Height, keeping Width at its slot. Removing any gap shifts
        /// later calls to the wrong native method.
        /// </summary>
        [SpecialName]
        void _VtblGap2_2();
        [DispId(6)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
            [param: In]
            set;
        }
        /// <summary>
        /// Setting DockPosition passes the enum's integer value, so msoCTPDockPositionFloating
        /// sends 4.
        /// </summary>
        [DispId(7)]
        MsoCTPDockPosition DockPosition
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [param: In]
            set;
        }
    }
}
