/*
 * Reads the response to a sale cancellation. It parses the lines with EnvioAnulacaoVendaResp and
 * keeps only the status and the cleaned message text.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria {
    public class RespostaAnulacaoVenda : RetornoArquivoPbm, IRetornoVenda {
        public override void ComLinhas(IEnumerable<string> retorno) {
            Retorno = retorno;
            var arquivoPortalDrogaria = new PortalDrogariaArquivo(retorno);
            var resposta = new EnvioAnulacaoVendaResp();
            resposta.Assign(arquivoPortalDrogaria);

            // StatusMensagem 9 or lower counts as Ok and 10 or higher as Erro. If field 9 is
            // absent, its value is 0, which also counts as Ok.
            Status = resposta.StatusMensagem <= 9 ? Status.Ok : Status.Erro;
            MensagemRetorno = resposta.InstrucoesAtendendente.LimparEspacos();
        }

        public IEnumerable<string> ReciboImpressao { get; protected set; }


        public string CnpjConvenio { get; protected set; }

        public string Nsu { get; protected set; }

        /// <summary>
        /// Always empty. ReciboImpressao, CnpjConvenio and Nsu are never assigned in this class, so
        /// they stay null.
        /// </summary>
        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; } = Enumerable.Empty<ProdutoAutorizado>();

    }
}
