/*
 * Keeps Versao012's K100 factory and overrides CriarRegistroK010 to return RegistroK010Default, so
 * only the K010 factory differs from Versao012.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK001Versao017 : RegistroK001Versao012
    {
        public override IRegistroK010 CriarRegistroK010()
        {
            return new RegistroK010Default();
        }
    }
}
