/*
 * Extends the version 013 record, changing only CriarRegistro1010 so that it creates a
 * Registro1010Versao014.
 */
namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1001Versao014 : Registro1001Versao013
    {
        public override void CriarRegistro1010()
        {
            Registro1010 = new Registro1010Versao014();
        }
    }
}
