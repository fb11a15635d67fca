// Stand-in for DevExpress.XtraPrinting.BrickStyle (DevExpress.Printing.v15.2.Core): the appearance that
// report styles and formatting rules carry, held as set.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public class BrickStyle
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public PaddingInfo Padding { get; set; }
    }
}
