// Stand-in for DevExpress.Xpf.Printing.PrintableControlLink (DevExpress.Xpf.Printing.v15.2): a printable
// view of a WPF control (a chart or grid view) with its page setup and header, held as set; CreateDocument
// lays out nothing.
using System.Drawing.Printing;
using System.Windows;

namespace DevExpress.Xpf.Printing
{
    public class PrintableControlLink
    {
        public PrintableControlLink(object printableControl)
        {
            PrintableControl = printableControl;
        }

        public object PrintableControl { get; }
        public bool Landscape { get; set; }
        public Margins Margins { get; set; }
        public PaperKind PaperKind { get; set; }
        public DataTemplate PageHeaderTemplate { get; set; }
        public object PageHeaderData { get; set; }

        public void CreateDocument(bool buildPagesInBackground)
        {
        }
    }
}
