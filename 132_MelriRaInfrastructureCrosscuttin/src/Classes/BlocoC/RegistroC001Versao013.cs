/*
 * Same as RegistroC001Default except that CriarRegistroC100 returns a RegistroC100Versao013; the
 * lists, counting and layout are inherited unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC001Versao013 : RegistroC001Default
    {
        public override IRegistroC100 CriarRegistroC100()
        {
            return new RegistroC100Versao013();
        }
    }
}
