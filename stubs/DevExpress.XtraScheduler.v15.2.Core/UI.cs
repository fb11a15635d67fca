// Stand-in for the namespace DevExpress.XtraScheduler.UI (DevExpress.XtraScheduler.v15.2.Core), which a
// suite file imports though it uses nothing from it; an internal marker makes the namespace exist.
namespace DevExpress.XtraScheduler.UI
{
    internal static class NamespaceMarker
    {
    }
}
