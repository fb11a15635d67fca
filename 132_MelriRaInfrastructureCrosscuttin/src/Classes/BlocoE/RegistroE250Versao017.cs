/*
 * Appends NumProc with length 60 and a delimiter to the base E250 line; unlike the base, the
 * combined string is not trimmed.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE250Versao017: RegistroE250Default
    {
        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += base.Layout();
            bloco += NumProc.FormatarAlfanumericoSpedFiscal(60);
            bloco += Formatos.Delimitador;
            return bloco;
        }
    }
}
