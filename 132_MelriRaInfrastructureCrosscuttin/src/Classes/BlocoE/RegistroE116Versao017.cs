/*
 * Appends NUM_PROC with length 60 and a delimiter to the base E116 line; unlike the base, the
 * combined string is not trimmed.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE116Versao017: RegistroE116Default
    {
        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += base.Layout();
            bloco += NUM_PROC.FormatarAlfanumericoSpedFiscal(60);
            bloco += Formatos.Delimitador;
            return bloco;
        }
    }
}
