/*
 * Keeps the C100 factory inherited through RegistroC001Versao014 but replaces the C500 factory
 * again, so it returns a RegistroC500Versao016.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC001Versao016 : RegistroC001Versao014
    {
        public override IRegistroC500 CriarRegistroC500()
        {
            return new RegistroC500Versao016();
        }
    }
}
