/*
 * Extends the version 010 record 0001 and overrides only CriarRegistro0200, so the same factory
 * call returns a Registro0200Versao011 instead.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0001Versao011 : Registro0001Versao010
    {

        #region Metodos Publicos

        public override IRegistro0200 CriarRegistro0200()
        {
            return new Registro0200Versao011();
        }

        #endregion
    }
}
