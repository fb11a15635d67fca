// Stand-in for the report controls of DevExpress.XtraReports.v15.2 (namespace DevExpress.XtraReports.UI):
// labels, table parts, rich text, pictures, lines, panels, page info, bar codes, check boxes, shapes,
// subreports and cross-band lines, each holding what the designer code and its callers set.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraPrinting.Shape;

namespace DevExpress.XtraReports.UI
{
    public class XRLabel : XRControl
    {
        public bool Multiline { get; set; }
        public bool AutoWidth { get; set; }
        public string NullValueText { get; set; }
        public StringTrimming TextTrimming { get; set; }
        public XRSummary Summary { get; set; } = new XRSummary();
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        public XRTableCellCollection Cells { get; }
        public double Weight { get; set; }
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        public XRTableRowCollection Rows { get; }

        /// <summary>
        /// BeginInit and EndInit are empty in this stub, so rows and cells added between them are
        /// only held; in XtraReports the table puts off laying out its rows and cells until
        /// EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class XRRichText : XRControl, ISupportInitialize
    {
        /// <summary>The document in RTF, as the designer stores it.</summary>
        public string SerializableRtfString { get; set; }

        /// <summary>
        /// These do nothing here, so the RTF string set between them is only stored and never
        /// parsed into a document, as it is in XtraReports.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public string ImageUrl { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class XRLine : XRControl
    {
        public DashStyle LineStyle { get; set; }
        public int LineWidth { get; set; } = 1;
    }

    public class XRPanel : XRControl
    {
    }

    public class XRPageInfo : XRControl
    {
        public PageInfo PageInfo { get; set; }
        public string Format { get; set; }
    }

    public class XRBarCode : XRControl
    {
        public BarCodeGeneratorBase Symbology { get; set; }
        public float Module { get; set; }
        public bool AutoModule { get; set; }
        public bool ShowText { get; set; } = true;
        public TextAlignment Alignment { get; set; }
        public BarCodeOrientation BarCodeOrientation { get; set; }
    }

    public class XRCheckBox : XRControl
    {
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public class XRShape : XRControl
    {
        public ShapeBase Shape { get; set; }
        public DashStyle LineStyle { get; set; }
        public bool Stretch { get; set; }
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }

    public abstract class XRCrossBandControl : XRControl
    {
        public Band StartBand { get; set; }
        public Band EndBand { get; set; }
        public PointFloat StartPointFloat { get; set; }
        public PointFloat EndPointFloat { get; set; }
    }

    public class XRCrossBandLine : XRCrossBandControl
    {
    }

    public class XRCrossBandBox : XRCrossBandControl
    {
    }
}
