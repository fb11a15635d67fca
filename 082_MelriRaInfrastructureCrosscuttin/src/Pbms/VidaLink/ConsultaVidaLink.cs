/*
 * Builds the one-line VidaLink query request: the sequence number, function "12", then the
 * authorization number left-padded with zeros to 12 characters. For example, sequence 7 and
 * authorization "345" give "0007" + "12" + "000000000345".
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class ConsultaVidaLink : ArquivoPbm<ConsultaVidaLink, RetornoConsultaVidaLink>
    {
        public string NumeroAutorizacao { get; protected set; }

        public override string Funcao { get { return "12"; } }

        protected override IEnumerable<string> ObterArquivo()
        {
            return new List<string>
            {
                NumeroSequencial + Funcao + NumeroAutorizacao
            };
        }

        public ConsultaVidaLink ComNumeroAutorizacao(string numeroAutorizacao)
        {
            // PadLeft never shortens, so an authorization longer than 12 characters is sent whole.
            NumeroAutorizacao = numeroAutorizacao.PadLeft(12, '0');
            return this;
        }
    }
}
