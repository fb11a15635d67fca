/*
 * Block K variant whose opening record is a RegistroK001Versao017; closing-record creation is
 * inherited unchanged.
 */
namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class BlocoKVersao017 : BlocoKVersao012
    {
        public override void CriarRegistroK001()
        {
            RegistroK001 = new RegistroK001Versao017();
        }
    }
}
