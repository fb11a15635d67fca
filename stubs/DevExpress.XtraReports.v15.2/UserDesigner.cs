// Stand-in for the namespace DevExpress.XtraReports.UserDesigner (DevExpress.XtraReports.v15.2), which a
// suite file imports though it uses nothing from it; an internal marker makes the namespace exist.
namespace DevExpress.XtraReports.UserDesigner
{
    internal static class NamespaceMarker
    {
    }
}
