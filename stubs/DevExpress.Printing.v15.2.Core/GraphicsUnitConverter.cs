// Stand-in for DevExpress.XtraPrinting.GraphicsUnitConverter (DevExpress.Printing.v15.2.Core): converts a
// length between System.Drawing graphics units.
using System;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
    public static class GraphicsUnitConverter
    {
        public static float Convert(float value, GraphicsUnit fromUnit, GraphicsUnit toUnit)
        {
            return value * UnitsPerInch(toUnit) / UnitsPerInch(fromUnit);
        }

        private static float UnitsPerInch(GraphicsUnit unit)
        {
            switch (unit)
            {
                case GraphicsUnit.Inch:
                    return 1F;
                case GraphicsUnit.Document:
                    return 300F;
                case GraphicsUnit.Millimeter:
                    return 25.4F;
                case GraphicsUnit.Point:
                    return 72F;
                case GraphicsUnit.Display:
                case GraphicsUnit.Pixel:
                    return 96F;
                default:
                    throw new ArgumentOutOfRangeException(nameof(unit));
            }
        }
    }
}
