// Stand-in for the printing system of DevExpress.Printing.v15.2.Core (namespace DevExpress.XtraPrinting):
// a report's document and pages hold only what the code gives them; no page is ever laid out, so the
// AfterBuildPages event is never raised. BrickGraphics measures text with System.Drawing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystemBase : Component
    {
        public PrintingSystemBase()
        {
            Document = new Document();
            Pages = new PageList(Document);
        }

        public Document Document { get; }
        public PageList Pages { get; }
        public BrickGraphics Graph { get; } = new BrickGraphics();
        public XtraPageSettingsBase PageSettings { get; } = new XtraPageSettingsBase();

        public event EventHandler AfterBuildPages;
    }

    public class Document
    {
        public int AutoFitToPagesWidth { get; set; }
    }

    public class XtraPageSettingsBase
    {
    }

    public class Page
    {
    }

    public class PageList : List<Page>
    {
        public PageList(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    /// <summary>Measures text in document units (1/300 inch), as the report code expects.</summary>
    public class BrickGraphics
    {
        public Font Font { get; set; }

        public SizeF MeasureString(string text, int width)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.PageUnit = GraphicsUnit.Document;
                return graphics.MeasureString(text, Font, width);
            }
        }
    }
}
