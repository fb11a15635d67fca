// Stand-in for DevExpress.Xpf.Printing.DocumentPreviewControl and XtraReportPreviewModel
// (DevExpress.Xpf.Printing.v15.2): a preview control and a preview model that hold the document source
// they are given; they show no page, since none is laid out.
using System.Windows.Controls;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Printing
{
    public class DocumentPreviewControl : Control
    {
        public object DocumentSource { get; set; }
    }

    public class XtraReportPreviewModel
    {
        public XtraReportPreviewModel(IReport report)
        {
            Report = report;
        }

        public IReport Report { get; }
    }
}
