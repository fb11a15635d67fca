// The national NFS-e component's return item (an outside COM component, not in this repository)
// as the interop declarations beside it name it: the coclass interface over IspdConverterX, with
// that interface's Guid, the form in which the component's list of returns hands each item out.
namespace NFSeNacionalX
{
    using System.Runtime.InteropServices;

    [
    ComImport(),
    Guid("714A79BC-33CE-4075-950B-223089A580B0"),
    TypeIdentifier]
    public interface spdNFSeNacionalRetConverterX : IspdConverterX
    {
    }
}
