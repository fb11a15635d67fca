// Stand-in for DevExpress.Utils.PointFloat (DevExpress.Data.v15.2): a point with float coordinates,
// which report designer code gives as a control's LocationFloat.
using System.Drawing;

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }

        public static implicit operator PointF(PointFloat point)
        {
            return new PointF(point.X, point.Y);
        }

        public static implicit operator PointFloat(PointF point)
        {
            return new PointFloat(point.X, point.Y);
        }
    }
}
