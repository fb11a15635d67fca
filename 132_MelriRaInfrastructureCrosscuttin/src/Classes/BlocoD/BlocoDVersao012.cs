/*
 * Behaves as the default block D, except that the opening record it creates is
 * RegistroD001Versao012.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class BlocoDVersao012 : BlocoDDefault
    {
        /// <inheritdoc />
        public override void CriarRegistroD001()
        {
            RegistroD001 = new RegistroD001Versao012();
        }
    }
}
