// Stand-in for namespaces of DevExpress.Data.v15.2 that suite files import though they use nothing from
// them (DevExpress.Data.Filtering and .Filtering.Exceptions, .Selection, .ODataLinq.Helpers,
// .Utils.FilterEditor, DevExpress.Services): an internal marker in each makes the namespace exist.
namespace DevExpress.Data.Filtering
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Filtering.Exceptions
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Selection
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.ODataLinq.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Data.Utils.FilterEditor
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.Services
{
    internal static class NamespaceMarker
    {
    }
}
