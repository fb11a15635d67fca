/*
 * Barcode orientation option using DevExpress's Normal orientation, displayed as "Normal".
 */
using DevExpress.XtraPrinting.BarCode;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class Normal: OrientacaoCodigoBarrasBase
    {
        public Normal(): base(BarCodeOrientation.Normal, "Normal")
        {
        }
    }
}
