// Stand-in for namespaces of DevExpress.Printing.v15.2.Core that suite files import though they use
// nothing from them (DevExpress.Printing.Core, DevExpress.Printing.Native): an internal marker in each
// makes the namespace exist.
namespace DevExpress.Printing.Core
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Printing.Native
{
    internal static class NamespaceMarker
    {
    }
}
