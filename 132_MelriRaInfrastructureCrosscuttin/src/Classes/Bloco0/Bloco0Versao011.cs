/*
 * Builds block 0 for version 011. It inherits everything from Bloco0Versao010 and only swaps the
 * header record built by CriarRegistro0000.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Bloco0Versao011 : Bloco0Versao010
    {
        /// <summary>
        /// Replaces the inherited header with a fresh Registro0000Versao011, discarding any header
        /// assigned before the call.
        /// </summary>
        public override void CriarRegistro0000()
        {
            Registro0000 = new Registro0000Versao011();
        }
    }
}
