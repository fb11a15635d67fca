// Stand-in for the report bands of DevExpress.XtraReports.v15.2 (namespace DevExpress.XtraReports.UI):
// each holds its controls, sub-bands, grouping and sorting fields and print options as the designer
// code sets them.
using DevExpress.Utils;

namespace DevExpress.XtraReports.UI
{
    public abstract class Band : XRControl
    {
        protected Band()
        {
            SubBands = new SubBandCollection(this);
        }

        public bool Expanded { get; set; } = true;
        public PageBreak PageBreak { get; set; }
        public SubBandCollection SubBands { get; }
    }

    public class DetailBand : Band
    {
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
        public MultiColumn MultiColumn { get; set; } = new MultiColumn();
        public bool KeepTogetherWithDetailReports { get; set; }
    }

    public class SubBand : Band
    {
    }

    public abstract class GroupBand : Band
    {
        public int Level { get; set; }
    }

    public class GroupHeaderBand : GroupBand
    {
        public bool RepeatEveryPage { get; set; }
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public XRGroupSortingSummary SortingSummary { get; set; }
    }

    public class GroupFooterBand : GroupBand
    {
    }

    public class PageHeaderBand : Band
    {
    }

    public class PageFooterBand : Band
    {
    }

    public class ReportHeaderBand : Band
    {
    }

    public class ReportFooterBand : Band
    {
        public bool PrintAtBottom { get; set; }
    }

    public class TopMarginBand : Band
    {
    }

    public class BottomMarginBand : Band
    {
    }

    /// <summary>How a detail band lays its records out in columns.</summary>
    public class MultiColumn
    {
        public MultiColumnMode Mode { get; set; }
        public ColumnLayout Layout { get; set; }
        public int ColumnCount { get; set; }
        public float ColumnWidth { get; set; }
    }

    /// <summary>Sorts a group by a summary of one of its fields.</summary>
    public class XRGroupSortingSummary
    {
        public string FieldName { get; set; }
    }
}
