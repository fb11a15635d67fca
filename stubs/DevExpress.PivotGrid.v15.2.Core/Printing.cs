// Stand-in for the namespace DevExpress.PivotGrid.Printing (DevExpress.PivotGrid.v15.2.Core), which a
// suite report imports though it uses nothing from it; an internal marker makes the namespace exist.
namespace DevExpress.PivotGrid.Printing
{
    internal static class NamespaceMarker
    {
    }
}
