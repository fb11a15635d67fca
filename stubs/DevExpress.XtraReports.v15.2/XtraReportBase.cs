// Stand-in for DevExpress.XtraReports.UI.XtraReportBase and DetailReportBand (DevExpress.XtraReports.v15.2):
// a report part that holds its bands and its data source, data member and filter as the code sets them.
// No record is ever read from the data source, since no document is laid out: no row is current.
using System;

namespace DevExpress.XtraReports.UI
{
    public class XtraReportBase : Band
    {
        public XtraReportBase()
        {
            Bands = new BandCollection(this);
        }

        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string FilterString { get; set; }
        public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();

        public event DataSourceRowEventHandler DataSourceRowChanged;

        /// <summary>The record being printed: none, as no document is laid out.</summary>
        public object GetCurrentRow()
        {
            return null;
        }
    }

    public class DetailReportBand : XtraReportBase
    {
        public int Level { get; set; }
    }

    public class ReportPrintOptions
    {
        public bool PrintOnEmptyDataSource { get; set; } = true;
        public int DetailCountOnEmptyDataSource { get; set; } = 1;
    }

    public delegate void DataSourceRowEventHandler(object sender, DataSourceRowEventArgs e);

    public class DataSourceRowEventArgs : EventArgs
    {
        public DataSourceRowEventArgs(int currentRow, int rowCount)
        {
            CurrentRow = currentRow;
            RowCount = rowCount;
        }

        public int CurrentRow { get; }
        public int RowCount { get; }
    }
}
