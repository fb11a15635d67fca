/*
 * Block 0 variant that only changes CriarRegistro0000, so that it builds a Registro0000Versao010
 * as the opening record.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Bloco0Versao010 : Bloco0Default, IBloco0
    {
        public override void CriarRegistro0000()
        {
            Registro0000 = new Registro0000Versao010();
        }
    }
}
