/*
 * Swaps in RegistroE001Versao017 as the E001 register, while the inherited CriarRegistroE990 reads
 * that object's count.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class BlocoEVersao017: BlocoEDefault
    {
        public override void CriarRegistroE001()
        {
            RegistroE001 = new RegistroE001Versao017();
        }
    }
}
