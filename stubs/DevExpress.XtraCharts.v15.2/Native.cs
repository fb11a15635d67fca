// Stand-in for the namespace DevExpress.XtraCharts.Native (DevExpress.XtraCharts.v15.2), which suite
// files import though they use nothing from it; an internal marker makes the namespace exist.
namespace DevExpress.XtraCharts.Native
{
    internal static class NamespaceMarker
    {
    }
}
