// Stand-in for DevExpress.XtraReports.UI.XtraReport and DevExpress.XtraReports.IReport
// (DevExpress.XtraReports.v15.2): a report holds its page setup, bands, calculated fields, rules,
// styles, parameters and data source as the code sets them. A report engine is a renderer, so none is
// rebuilt here: CreateDocument lays out no page, and the export calls write nothing to the stream or
// file they are given; the printing system's pages hold only the pages the code adds.
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports
{
    /// <summary>What print tools and preview windows accept as a report.</summary>
    public interface IReport
    {
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : XtraReportBase, IReport, ISupportInitialize
    {
        public Margins Margins { get; set; } = new Margins();
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
        public PaperKind PaperKind { get; set; }
        public bool Landscape { get; set; }
        public bool RollPaper { get; set; }
        public ReportUnit ReportUnit { get; set; }
        public string Version { get; set; }
        public string DisplayName { get; set; }
        public string PrinterName { get; set; }
        public string ScriptsSource { get; set; }
        public bool RequestParameters { get; set; } = true;
        public bool ShowPrintMarginsWarning { get; set; } = true;
        public bool ShowPrintStatusDialog { get; set; } = true;
        public bool SnapToGrid { get; set; } = true;
        public VerticalContentSplitting VerticalContentSplitting { get; set; }

        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public FormattingRuleSheet FormattingRuleSheet { get; } = new FormattingRuleSheet();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public ComponentCollection ComponentStorage { get; } = new ComponentCollection();
        public XRCollection<XRCrossBandControl> CrossBandControls { get; } = new XRCollection<XRCrossBandControl>();
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public Watermark Watermark { get; } = new Watermark();
        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystemBase();
        public PageList Pages => PrintingSystem.Pages;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void CreateDocument()
        {
        }

        public void CreateDocument(bool buildPagesInBackground)
        {
        }

        /// <summary>Shows no preview, as no document is laid out.</summary>
        public void ShowPreviewDialog()
        {
        }

        /// <summary>Sends nothing to the printer, as no document is laid out.</summary>
        public void Print()
        {
        }

        public void ExportToPdf(string path)
        {
        }

        public void ExportToPdf(string path, PdfExportOptions options)
        {
        }

        public void ExportToPdf(Stream stream)
        {
        }

        public void ExportToPdf(Stream stream, PdfExportOptions options)
        {
        }

        public void ExportToImage(string path, ImageExportOptions options)
        {
        }

        public void ExportToImage(Stream stream, ImageExportOptions options)
        {
        }

        public void ExportToHtml(Stream stream)
        {
        }
    }

    public class FormattingRuleSheet : XRCollection<FormattingRule>
    {
    }

    public class XRControlStyleSheet : XRCollection<XRControlStyle>
    {
    }

    /// <summary>The components (such as data sources) that a report keeps with itself.</summary>
    public class ComponentCollection : XRCollection<IComponent>
    {
    }
}
