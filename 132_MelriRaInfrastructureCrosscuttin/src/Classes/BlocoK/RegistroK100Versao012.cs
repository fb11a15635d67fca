/*
 * Keeps the Versao011 lists and changes only the K220 factory, so CriarRegistroK220 yields
 * RegistroK220Versao012 instances.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK100Versao012 : RegistroK100Versao011
    {
        public override IRegistroK220 CriarRegistroK220()
        {
            return new RegistroK220Versao012();
        }
    }
}
