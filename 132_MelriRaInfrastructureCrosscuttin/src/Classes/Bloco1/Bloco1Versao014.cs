/*
 * Extends the version 013 block, changing only CriarRegistro1001 so that it builds a
 * Registro1001Versao014.
 */
namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Bloco1Versao014 : Bloco1Versao013
    {
        public override void CriarRegistro1001()
        {
            Registro1001 = new Registro1001Versao014();
        }
    }
}
