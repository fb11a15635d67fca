/*
 * Builds an outgoing-document product item (ItemDocumentoSaidaProduto) from a MovimentacaoItem,
 * taking quantity, price, totals, history and ICMS data from the item's totalization and history
 * objects. The constructor receives the base values first. Only for origin 6 an ECF taxation pair
 * is then set, using the regime read from the shared InformacaoPadrao. After that, stock, product
 * history, PIS, COFINS, IPI, percentages and seller are projected onto the same instance in a
 * fixed sequence. The origin code is also passed to the cancellation check and to the IPI and
 * percentage projections.
 */
using System.Linq;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Validators;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using TipoCadastroDaPessoa = TalriBex.ServiceG5.Types.TipoCadastroDaPessoa;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemProdutoSaidaProjection
    {
        /// <summary>
        /// Only an origemMovimentacao equal to this value triggers the ECF taxation step below.
        /// </summary>
        private const int OrigemMovimentacaoEcf = 6;

        /// <summary>
        /// Totalization, its MovimentacaoItemIcms, MovimentacaoItemHistorico and Cfop are
        /// dereferenced without checks, so they must be non-null; the price table and the person
        /// list may be null.
        /// </summary>
        public static ItemDocumentoSaidaProduto CriarItemProdutoSaida(this MovimentacaoItem item, int origemMovimentacao, System.DateTime dataHoraMovimentacao, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            var totalizacao = item.MovimentacaoItemTotalizacao;
            var historico = item.MovimentacaoItemHistorico;
            var icms = totalizacao.MovimentacaoItemIcms;

            // Decimal counts of 0 fall back to 3 (0 becomes 3, 2 stays 2), a DataHora still at
            // DateTime.MinValue is replaced by dataHoraMovimentacao, a missing price table gives
            // id 0, and the seventh amount is always zero.
            var itemProdutoSaida = new ItemDocumentoSaidaProduto(item.Quantidade,
                item.DecimaisQuantidade == 0 ? 3 : item.DecimaisQuantidade, item.Preco,
                item.DecimaisPrecoUnitario == 0 ? 3 : item.DecimaisPrecoUnitario, totalizacao.DescontoDigitado,
                totalizacao.DescontoCalculado, decimal.Zero, totalizacao.OutrasDespesas, totalizacao.Frete,
                totalizacao.Seguro, totalizacao.Total, totalizacao.TotalBruto,
                (item.DataHora != System.DateTime.MinValue ? item.DataHora : dataHoraMovimentacao), item.Observacao,
                item.ProdutoEServicoId, historico.CodigoNcm,
                item.MovimentacaoItemTabelaPreco?.IdTabelaPreco ??
                0, ValidarItemCancelado(origemMovimentacao, item.Cancelado), item.Cfop.Codigo, item.ObservacaoDigitada,
                icms.Cest, TipoIndicadorEscalaRelevante.NaoInformado, string.Empty, string.Empty);

            if (origemMovimentacao == OrigemMovimentacaoEcf)
            {
                // The selected company's regime is cast to TipoRegimeTributario and validated
                // together with the item's CSOSN/CST code; the ICMS percentage is passed alongside
                // the result.
                itemProdutoSaida.SetarTributacaoEcf(
                    TributacaoEcfValidator.ValidarTributacaoEcf((TipoRegimeTributario)InformacaoPadrao.RegimeTributarioEmpresaSelecionada,
                        item.MovimentacaoItemTotalizacao.MovimentacaoItemIcms.CodigoCsosnCst),
                    item.MovimentacaoItemTotalizacao.MovimentacaoItemIcms.Percentual);
            }

            // Stock receives the movement's own date and cancellation flag, not the item's
            // DataHora fallback used in the constructor.
            itemProdutoSaida.CriarEstoque(item, dataHoraMovimentacao, movimentacaoCancelada);
            itemProdutoSaida.ProjetarHistoricoProdutoServico(item);
            itemProdutoSaida.ProjetarItemPis(item.MovimentacaoItemTotalizacao.MovimentacaoItemPis);
            itemProdutoSaida.ProjetarItemCofins(item.MovimentacaoItemTotalizacao.MovimentacaoItemCofins);
            itemProdutoSaida.ProjetarItemItemIpiProduto(item.MovimentacaoItemTotalizacao.MovimentacaoItemIpi, origemMovimentacao);
            itemProdutoSaida.ProjetarItemPercentualProduto(item, origemMovimentacao, ufCodigoIbgePessoa);
            // Passes the first person of type Vendedor, or null when the list is null or holds no
            // seller.
            itemProdutoSaida.ProjetarVendedor(item.MovimentacoesItemPessoa?.FirstOrDefault(i => i.Tipo == TipoCadastroDaPessoa.Vendedor));
            

            return itemProdutoSaida;
        }

        /// <summary>
        /// Cancellation is ignored for VendaEcf and Ecf origins, e.g. Ecf with Cancelado.Sim gives
        /// false, while any other origin with Cancelado.Sim gives true.
        /// </summary>
        private static bool ValidarItemCancelado(int origem, Cancelado itemCancelado)
        {
            var origemMov = (OrigemMovimentacao)origem;

            if (origemMov == OrigemMovimentacao.VendaEcf || origemMov == OrigemMovimentacao.Ecf)
                return false;

            return itemCancelado == Cancelado.Sim;
        }
    }
}
