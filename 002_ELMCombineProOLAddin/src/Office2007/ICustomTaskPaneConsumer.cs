/*
 * Declares the COM callback interface whose single method hands over an ICTPFactory, the object
 * then used to create task panes through CreateCTP.
 */
namespace ELMCombineProOLAddin.Office2007
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(4288), Guid("000C033E-0000-0000-C000-000000000046")]
    public interface ICustomTaskPaneConsumer
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void CTPFactoryAvailable([MarshalAs(UnmanagedType.Interface), In] ICTPFactory CTPFactoryInst);
    }
}
