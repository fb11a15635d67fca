// Stand-in for DevExpress.XtraPrinting.Drawing.Watermark and ImageViewMode (DevExpress.Printing.v15.2.Core):
// the text or image that a report prints behind its pages, held as the code sets it.
using System.Drawing;

namespace DevExpress.XtraPrinting.Drawing
{
    public enum ImageViewMode
    {
        Clip
    }

    public class Watermark
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public int TextTransparency { get; set; }
        public Image Image { get; set; }
        public int ImageTransparency { get; set; }
        public ImageViewMode ImageViewMode { get; set; }
    }
}
