/*
 * Version-011 0000 record that inherits the version-010 behaviour and only swaps the 0001 child
 * for Registro0001Versao011.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0000Versao011 : Registro0000Versao010
    {
        public override void CriarRegistro0001()
        {
            Registro0001 =new Registro0001Versao011();
        }

    }
}
