// Stand-in for the namespaces DevExpress.LookAndFeel, DevExpress.XtraEditors.DXErrorProvider and
// DevExpress.XtraGrid.Columns, which suite files import though they use nothing from them: an internal
// marker in each makes the namespace exist.
namespace DevExpress.LookAndFeel
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevExpress.XtraGrid.Columns
{
    internal static class NamespaceMarker
    {
    }
}
