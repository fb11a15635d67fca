/*
 * Sends the VidaLink activity test, a single line made of the sequence number plus function "11",
 * and waits for its reply with a short timeout.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class TesteAtividadeVidaLink : ArquivoPbm<TesteAtividadeVidaLink, RetornoTesteAtividadeVidaLink>
    {
        public override string Funcao
        {
            get { return "11"; }
        }

        protected override IEnumerable<string> ObterArquivo()
        {
            return new List<string> { NumeroSequencial + Funcao };
        }

        public override RetornoTesteAtividadeVidaLink ObterRetorno(int timeoutSegundos = 60)
        {
            try
            {
                // The caller's timeoutSegundos is ignored, and 2 seconds are passed instead.
                return base.ObterRetorno(2);
            }
            catch (Exception exception)
            {
                // An error that mentions this request's file name is reported as the VidaLink
                // application not being active. Other errors keep their original message.
                throw new Exception(exception.Message.Contains(ObterNomeArquivo()) ? "Aplicativo do PBM 'VidaLink' não está ativo!" : exception.Message);
            }
        }
    }
}
