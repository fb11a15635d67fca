// Stand-in for DevExpress.XtraPrinting.Shape.ShapeBase and ShapeRectangle (DevExpress.Printing.v15.2.Core):
// the kind of figure a report's shape control draws; nothing is drawn.
namespace DevExpress.XtraPrinting.Shape
{
    public abstract class ShapeBase
    {
    }

    public class ShapeRectangle : ShapeBase
    {
    }
}
