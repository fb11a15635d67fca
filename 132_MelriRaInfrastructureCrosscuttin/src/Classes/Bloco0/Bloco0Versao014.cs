/*
 * Block 0 variant that keeps all of Bloco0Versao011's behaviour but builds a Registro0000Versao014
 * in CriarRegistro0000.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Bloco0Versao014 : Bloco0Versao011, IBloco0
    {
        public override void CriarRegistro0000()
        {
            Registro0000 = new Registro0000Versao014();
        }
    }
}
