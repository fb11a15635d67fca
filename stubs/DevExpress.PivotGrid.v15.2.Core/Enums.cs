// Stand-in for the pivot grid enumerations of DevExpress.PivotGrid.v15.2.Core (namespaces
// DevExpress.XtraPivotGrid and DevExpress.Data.PivotGrid) that the suite's reports set: only the values
// that they name, plus the default where one is implied.
namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea
    {
        RowArea,
        ColumnArea,
        DataArea
    }

    public enum PivotTotalsVisibility
    {
        AutomaticTotals,
        None
    }

    public enum PivotSortMode
    {
        Default,
        Custom
    }
}

namespace DevExpress.Data.PivotGrid
{
    public enum PivotSummaryType
    {
        Sum,
        Average
    }
}
