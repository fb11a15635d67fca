/*
 * Specializes record 0001 for layout version 010: CriarRegistro0200 returns a
 * Registro0200Versao010, and all other behavior comes from Registro0001Default.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0001Versao010 : Registro0001Default
    {

        #region Metodos Publicos

        public override IRegistro0200 CriarRegistro0200()
        {
            return new Registro0200Versao010();
        }

        #endregion
    }
}
