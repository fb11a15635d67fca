/*
 * Item record variant that appends a CEST field at the end of each line.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0200Versao011 : Registro0200Versao010
    {
        public override string Layout()
        {
            // Unlike the base line, this result is not trimmed.
            return base.Layout() + CEST.FormatarAlfanumericoSpedFiscal(7, true, false) + Formatos.Delimitador;
        }
    }
}
