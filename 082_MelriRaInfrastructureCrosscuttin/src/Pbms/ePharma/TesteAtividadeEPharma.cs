/*
 * Sends function "97" to check that the e-Pharma application answers within a short wait.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class TesteAtividadeEPharma : ArquivoPbm<TesteAtividadeEPharma, RetornoTesteAtividadeEPharma>
    {
        public override string Funcao => "97";

        protected override IEnumerable<string> ObterArquivo()
        {
            return new List<string> { NumeroSequencial + Funcao };
        }

        public override RetornoTesteAtividadeEPharma ObterRetorno(int timeoutSegundos = 60)
        {
            try
            {
                // The caller's timeout is not used; the base is always given 2 seconds here.
                return base.ObterRetorno(2);
            }
            catch (Exception ex)
            {
                // An error mentioning the request file name is reported as the application being
                // inactive. Others are rethrown as a new Exception with the same message.
                throw new Exception(ex.Message.Contains(ObterNomeArquivo()) ? "Aplicativo do PBM 'e-Pharma' não está ativo!" : ex.Message);
            }
        }
    }
}
