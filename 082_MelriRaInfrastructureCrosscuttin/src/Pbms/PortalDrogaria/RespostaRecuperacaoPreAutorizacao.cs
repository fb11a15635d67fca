/*
 * Reads a pre-authorization recovery response into a query result. The lines are parsed with
 * EnvioRecuperacaoPreAutorizacaoResp, header values are copied, and each returned item is expanded
 * into single-unit authorized products.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class RespostaRecuperacaoPreAutorizacao : RetornoArquivoPbm, IRetornoConsulta
    {
        public override void ComLinhas(IEnumerable<string> retorno)
        {
            Retorno = retorno;
            var arquivoPortalDrogaria = new PortalDrogariaArquivo(retorno);
            var resposta = new EnvioRecuperacaoPreAutorizacaoResp();
            resposta.Assign(arquivoPortalDrogaria);

            // StatusMensagem 9 or lower is Ok and 10 or higher is Erro. An absent field 9 reads as
            // 0, which is Ok.
            Status = resposta.StatusMensagem <= 9 ? Status.Ok : Status.Erro;
            MensagemRetorno = resposta.InstrucoesAtendendente.LimparEspacos();
            NumeroAutorizacao = resposta.NsuAdministradora;
            Operadora = resposta.Operadora;
            CnpjEstabelecimento = resposta.CnpjEstabelecimento;
            // The complementary screen parameter from field 948 is exposed as DadosComplementares.
            DadosComplementares = resposta.ParametroTelaComplementar;

            var produtos = new List<ProdutoAutorizadoPortalDrogaria>();
            foreach (var item in resposta.Itens)
            {
                // One single-unit product is created per approved unit. An item approved for 3
                // gives three entries with Quantidade 1 and identical prices, and a quantity of 0
                // or less gives none.
                for (var i = 0; i < item.QuantidadeAprovada; i++)
                {
                    produtos.Add(new ProdutoAutorizadoPortalDrogaria(item.CodigoProduto,
                        item.TipoEmbalagem,
                        1,
                        item.PrecoBruto,
                        item.PrecoLiquido,
                        item.ValorAReceberAVista,
                        item.DescontoConcedido,
                        (int) item.Status));
                }
            }

            ProdutosAutorizados = produtos;
        }

        public string NumeroAutorizacao { get; protected set; }

        /// <summary>
        /// Never assigned here, so it stays null.
        /// </summary>
        public string CnpjConvenio { get; protected set; }

        public string CnpjEstabelecimento { get; protected set; }

        public string DadosComplementares { get; protected set; }

        public TipoPbm TipoPbm => TipoPbm.PortalDrogaria;

        /// <summary>
        /// False, so products may be added to this result, unlike the two sale responses.
        /// </summary>
        public bool NaoPermiteAdicionarProdutos => false;

        public string Operadora { get; protected set; }
        
        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; protected set; } = Enumerable.Empty<ProdutoAutorizado>();

    }
}
