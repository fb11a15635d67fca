/*
 * Extends the D100 line by appending the origin and destination municipality codes, each seven
 * wide, and a further delimiter after the trimmed base line.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD100Versao012 : RegistroD100Default
    {
        public override string Layout()
        {
            var layout = base.Layout()
                + Formatos.FormatarNumericoSpedFiscal(COD_MUN_ORIG, 7, false)
                + Formatos.FormatarNumericoSpedFiscal(COD_MUN_DEST, 7)
                + Formatos.Delimitador;
            return layout;
        }
    }
}
