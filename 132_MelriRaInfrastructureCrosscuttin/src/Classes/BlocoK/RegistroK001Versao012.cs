/*
 * Changes the Versao011 K001 record so that CriarRegistroK100 produces RegistroK100Versao012,
 * which carries the versioned K220 factory.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK001Versao012 : RegistroK001Versao011
    {
        public override IRegistroK100 CriarRegistroK100()
        {
            return new RegistroK100Versao012();
        }

    }
}
