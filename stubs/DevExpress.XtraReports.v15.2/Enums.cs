// Stand-in for the enumerations of DevExpress.XtraReports.v15.2 (namespace DevExpress.XtraReports.UI)
// that the suite's code names: only the values that it uses, plus the default where one is implied.
using System;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter,
        Pixels
    }

    public enum XRColumnSortOrder
    {
        None,
        Ascending
    }

    public enum SummaryRunning
    {
        None,
        Group,
        Page,
        Report
    }

    public enum SummaryFunc
    {
        Sum,
        Avg,
        Max,
        Count,
        RunningSum,
        RecordNumber,
        Custom
    }

    public enum FieldType
    {
        None,
        String,
        Int32,
        Decimal
    }

    [Flags]
    public enum HorizontalAnchorStyles
    {
        None = 0,
        Left = 1,
        Right = 2,
        Both = Left | Right
    }

    [Flags]
    public enum VerticalAnchorStyles
    {
        None = 0,
        Top = 1,
        Bottom = 2
    }

    public enum MultiColumnMode
    {
        None,
        UseColumnCount
    }

    public enum ColumnLayout
    {
        DownThenAcross,
        AcrossThenDown
    }

    public enum PageBreak
    {
        None,
        BeforeBand
    }
}
