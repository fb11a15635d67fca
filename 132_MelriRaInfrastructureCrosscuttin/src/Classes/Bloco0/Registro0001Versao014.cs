/*
 * Adds record 0002 on top of version 011. CriarRegistro0002 stores a new instance and returns it,
 * and Contador includes that instance.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0001Versao014 : Registro0001Versao011
    {
        #region Metodos Publicos

        public override IRegistro0002 CriarRegistro0002()
        {
            Registro0002 = new Registro0002Default();

            return Registro0002;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Adds 0 while Registro0002 is null; a Registro0002Default always reports 1.
        /// </summary>
        public override int Contador => base.Contador + (Registro0002?.Contador ?? 0);

        #endregion
    }
}
