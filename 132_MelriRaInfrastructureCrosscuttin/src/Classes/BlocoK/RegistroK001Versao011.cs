/*
 * Makes the default K001 record's K100 factory return RegistroK100Versao011, which has the K210
 * and K260–K280 lists enabled.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK001Versao011 : RegistroK001Default
    {
        public override IRegistroK100 CriarRegistroK100()
        {
            return new RegistroK100Versao011();
        }
    }
}
