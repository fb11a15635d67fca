// Stand-in for DevExpress.Xpf.Printing.PrintHelper and DocumentPreviewWindow (DevExpress.Xpf.Printing.v15.2):
// the preview calls hand back a preview window that holds the document source it was given; the window
// is not shown, since no document is laid out.
using System.Windows;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Printing
{
    public static class PrintHelper
    {
        public static DocumentPreviewWindow ShowPrintPreview(Window owner, IReport report)
        {
            return new DocumentPreviewWindow(report);
        }

        public static DocumentPreviewWindow ShowPrintPreview(Window owner, PrintableControlLink link)
        {
            return new DocumentPreviewWindow(link);
        }

        public static void ShowPrintPreviewDialog(Window owner, IReport report)
        {
        }
    }

    public class DocumentPreviewWindow : Window
    {
        public DocumentPreviewWindow(object documentSource)
        {
            DocumentSource = documentSource;
        }

        public object DocumentSource { get; }
    }
}
