// Stand-in for DevExpress.XtraPrinting.PaddingInfo (DevExpress.Printing.v15.2.Core): the inner margins
// of a report control, in the units of the given dpi.
namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }

        public PaddingInfo(int left, int right, int top, int bottom)
            : this(left, right, top, bottom, 100F)
        {
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }
}
