/*
 * Reads a transaction completion response into a sale result. The lines are parsed with
 * EnvioTransacaoPagamentoResp, and the class exposes the status, message, authorization, receipt,
 * NSU and one authorized product per returned item.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class RespostaEfetivacaoTransacao : RetornoArquivoPbm, IRetornoVenda
    {
        public override void ComLinhas(IEnumerable<string> retorno)
        {
            Retorno = retorno;
            var arquivoPortalDrogaria = new PortalDrogariaArquivo(retorno);
            var resposta = new EnvioTransacaoPagamentoResp();
            resposta.Assign(arquivoPortalDrogaria);

            // Statuses 9 or lower are Ok and higher ones are Erro. An absent status field reads as
            // 0, which is Ok.
            Status = resposta.StatusMensagem <= 9 ? Status.Ok : Status.Erro;
            MensagemRetorno = resposta.InstrucoesAtendendente.LimparEspacos();
            // The administrator NSU becomes the authorization number, while the batch (Lote)
            // becomes Nsu.
            NumeroAutorizacao = resposta.NsuAdministradora;
            ReciboImpressao = resposta.Comprovante;
            Nsu = resposta.Lote;

            var produtos = new List<ProdutoAutorizadoPortalDrogaria>();
            // Each item becomes one product carrying its full approved quantity, unlike the
            // pre-authorization recovery, which splits items into single units.
            foreach (var produto in resposta.Itens)
            {
                produtos.Add(new ProdutoAutorizadoPortalDrogaria(produto.CodigoProduto,
                    produto.TipoEmbalagem,
                    produto.QuantidadeAprovada,
                    produto.PrecoBruto,
                    produto.PrecoLiquido,
                    produto.ValorAReceberAVista,
                    produto.DescontoConcedido,
                    (int)produto.Status));
            }

            ProdutosAutorizados = produtos;
        }

        public string NumeroAutorizacao { get; protected set; }

        public IEnumerable<string> ReciboImpressao { get; protected set; }


        /// <summary>
        /// Never assigned here, so it stays null.
        /// </summary>
        public string CnpjConvenio { get; protected set; }

        public string Nsu { get; protected set; }

        public TipoPbm TipoPbm => TipoPbm.PortalDrogaria;

        /// <summary>
        /// True, so products cannot be added to this sale result.
        /// </summary>
        public bool NaoPermiteAdicionarProdutos => true;

        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; protected set; } = Enumerable.Empty<ProdutoAutorizado>();

    }
}
