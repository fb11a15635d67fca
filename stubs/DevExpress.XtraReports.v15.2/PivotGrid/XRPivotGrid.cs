// Stand-in for the report pivot grid of DevExpress.XtraReports.v15.2 (XRPivotGrid in
// DevExpress.XtraReports.UI, its fields, appearances, options and sort event in
// DevExpress.XtraReports.UI.PivotGrid): holds the fields, data source and settings the designer code
// sets. No summary is computed and no cell laid out, so BestFit changes nothing and CustomFieldSort is
// never raised.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.XtraReports.UI
{
    public class XRPivotGrid : XRControl
    {
        public object DataSource { get; set; }
        public XRCollection<XRPivotGridField> Fields { get; } = new XRCollection<XRPivotGridField>();
        public PivotGridAppearances Appearance { get; } = new PivotGridAppearances();
        public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();

        public event EventHandler<PivotGridCustomFieldSortEventArgs> CustomFieldSort;

        public void BestFit()
        {
        }
    }
}

namespace DevExpress.XtraReports.UI.PivotGrid
{
    public class XRPivotGridField : Component
    {
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public PivotArea Area { get; set; }
        public int AreaIndex { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public string EmptyCellText { get; set; }
        public string EmptyValueText { get; set; }
        public PivotSortMode SortMode { get; set; }
        public PivotSummaryType SummaryType { get; set; }
        public PivotTotalsVisibility TotalsVisibility { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public FormatInfo TotalCellFormat { get; } = new FormatInfo();
        public FormatInfo TotalValueFormat { get; } = new FormatInfo();
        public FormatInfo GrandTotalCellFormat { get; } = new FormatInfo();
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();
        public PivotGridFieldAppearances Appearance { get; } = new PivotGridFieldAppearances();
    }

    public class PivotGridFieldOptions
    {
        public bool ShowCustomTotals { get; set; } = true;
        public bool ShowGrandTotal { get; set; } = true;
        public bool ShowTotals { get; set; } = true;
        public bool ShowValues { get; set; } = true;
    }

    public class PivotGridAppearance
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public HorzAlignment TextHorizontalAlignment { get; set; }
        public VertAlignment TextVerticalAlignment { get; set; }
        public StringTrimming Trimming { get; set; }
        public bool WordWrap { get; set; }
    }

    public class PivotGridFieldAppearances
    {
        public PivotGridAppearance Cell { get; } = new PivotGridAppearance();
        public PivotGridAppearance FieldHeader { get; } = new PivotGridAppearance();
        public PivotGridAppearance FieldValue { get; } = new PivotGridAppearance();
        public PivotGridAppearance FieldValueTotal { get; } = new PivotGridAppearance();
    }

    public class PivotGridAppearances : PivotGridFieldAppearances
    {
        public PivotGridAppearance CustomTotalCell { get; } = new PivotGridAppearance();
        public PivotGridAppearance FieldValueGrandTotal { get; } = new PivotGridAppearance();
        public PivotGridAppearance GrandTotalCell { get; } = new PivotGridAppearance();
        public PivotGridAppearance TotalCell { get; } = new PivotGridAppearance();
        public PivotGridAppearance Lines { get; } = new PivotGridAppearance();
    }

    public class PivotGridOptionsPrint
    {
        public int FilterSeparatorBarPadding { get; set; }
        public bool PrintHeadersOnEveryPage { get; set; }
        public DefaultBoolean PrintColumnHeaders { get; set; }
        public DefaultBoolean PrintDataHeaders { get; set; }
        public DefaultBoolean PrintFilterHeaders { get; set; }
        public DefaultBoolean PrintRowHeaders { get; set; }
        public DefaultBoolean PrintHorzLines { get; set; }
        public DefaultBoolean PrintVertLines { get; set; }
    }

    public class PivotGridOptionsView
    {
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDataHeaders { get; set; } = true;
        public bool ShowFilterHeaders { get; set; } = true;
        public bool ShowFilterSeparatorBar { get; set; } = true;
        public bool ShowColumnTotals { get; set; } = true;
        public bool ShowColumnGrandTotals { get; set; } = true;
        public bool ShowColumnGrandTotalHeader { get; set; } = true;
        public bool ShowRowGrandTotals { get; set; } = true;
        public bool ShowRowGrandTotalHeader { get; set; } = true;
        public bool ShowRowTotals { get; set; } = true;
    }

    /// <summary>Asks the handler to order two records of the pivot grid's data source.</summary>
    public class PivotGridCustomFieldSortEventArgs : EventArgs
    {
        private readonly IList _listSource;

        public PivotGridCustomFieldSortEventArgs(IList listSource, int listSourceRowIndex1, int listSourceRowIndex2)
        {
            _listSource = listSource;
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
        }

        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }

        public object GetListSourceColumnValue(int listSourceRowIndex, string fieldName)
        {
            var row = _listSource[listSourceRowIndex];
            return TypeDescriptor.GetProperties(row)[fieldName]?.GetValue(row);
        }
    }
}
