/*
 * Variant of Bloco1Default whose CriarRegistro1001 builds a Registro1001Versao013. Registro1990
 * creation is inherited unchanged.
 */
namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Bloco1Versao013 : Bloco1Default
    {
        public override void CriarRegistro1001()
        {
            Registro1001 = new Registro1001Versao013();
        }
    }
}
