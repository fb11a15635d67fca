/*
 * Extends the C170 item record so its line also carries VL_ABAT_NT, appended after the inherited
 * fields and followed by another delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC170Versao013 : RegistroC170Default
    {
        public override string Layout()
        {
            var layout = base.Layout() +
                Formatos.FormatarNumericoSpedFiscal(VL_ABAT_NT, 0, 2, true, false) +
                Formatos.Delimitador;

            return layout;
        }
    }
}
