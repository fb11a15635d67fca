/*
 * Declares a COM interop interface exposing only the Rules property, dispatch id 7, which is
 * marshalled back as an interface pointer.
 */
namespace NetFwTypeLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("98325047-C671-4174-8D81-DEFCD3F03186"), TypeIdentifier]
    [ComImport]
    public interface INetFwPolicy2
    {
        [DispId(7)]
        INetFwRules Rules
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
