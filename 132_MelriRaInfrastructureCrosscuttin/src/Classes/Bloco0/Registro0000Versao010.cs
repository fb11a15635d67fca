/*
 * Version-010 0000 record that matches Registro0000Default except that CriarRegistro0001 builds a
 * Registro0001Versao010.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0000Versao010 : Registro0000Default
    {
        public override void CriarRegistro0001()
        {
            Registro0001 = new Registro0001Versao010();
        }
    }
}
