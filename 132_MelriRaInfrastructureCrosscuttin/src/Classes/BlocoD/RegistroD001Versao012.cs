/*
 * Block D opening record variant whose only change is that CriarRegistroD100 yields
 * RegistroD100Versao012 children.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD001Versao012 : RegistroD001Default

    {
        public override IRegistroD100 CriarRegistroD100()
        {
            return new RegistroD100Versao012();
        }
    }
}
