/*
 * Keeps the C100 factory of RegistroC001Versao013 and also makes CriarRegistroC500 return a
 * RegistroC500Versao014; everything else is inherited.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC001Versao014 : RegistroC001Versao013
    {
        public override IRegistroC500 CriarRegistroC500()
        {
            return new RegistroC500Versao014();
        }
    }
}
