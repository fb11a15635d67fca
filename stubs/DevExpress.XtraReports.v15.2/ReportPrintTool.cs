// Stand-in for DevExpress.XtraReports.UI.ReportPrintTool (a WinForms printing assembly in the product,
// merged here since the code never tells them apart): preview and print calls show and print nothing,
// as no document is laid out.
using System;
using System.Drawing.Printing;

namespace DevExpress.XtraReports.UI
{
    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(IReport report)
        {
            Report = report;
        }

        public IReport Report { get; }
        public PrinterSettings PrinterSettings { get; } = new PrinterSettings();

        public void ShowPreviewDialog()
        {
        }

        public void Print()
        {
        }

        public void Dispose()
        {
        }
    }
}
