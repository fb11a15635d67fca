using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes
{
    /// <summary>
    ///     Disponibiliza metodos de extensão responsaveis por converter o objeto do G4 para o modelo de conversão de itens.
    /// </summary>
    public static class MovimentacaoItemProjection
    {
        #region Métodos Públicos

        /// <summary>
        ///     Projeta da lista de itens da movimentação do G4 para o modelo de conversão.
        /// </summary>
        /// <param name="itens">Itens.</param>
        /// <param name="origemMovimentacao">Origem da movimentação.</param>
        /// <param name="dataHoraMovimentacao">Data e hora da movimentação.</param>
        /// <param name="tipoMovimento">Tipo do movimento.</param>
        /// <param name="ufCodigoIbgePessoa">Uf do ibge da pessoa.</param>
        /// <param name="movimentacaoCancelada">TRUE se a movimentação está cancelada.</param>
        /// <returns>Retorna todos os itens da movimentação projetados.</returns>
        public static IEnumerable<Item> ProcessarItens(this IEnumerable<MovimentacaoItem> itens,
            int origemMovimentacao, DateTime dataHoraMovimentacao, TipoMovimento tipoMovimento, int ufCodigoIbgePessoa,
            bool movimentacaoCancelada)
        {
            // ToList forces every item to be projected here, once, so a failure in any item
            // surfaces inside the caller rather than on later enumeration, and repeated
            // enumeration never re-creates items.
            return itens.Select(m =>
                ProcessarItem(m, origemMovimentacao, dataHoraMovimentacao, tipoMovimento, ufCodigoIbgePessoa,
                    movimentacaoCancelada)).ToList();
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        ///     Processa item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="origemMovimentacao">Origem da movimentação.</param>
        /// <param name="dataHoraMovimentacao">Data e hora da movimentação.</param>
        /// <param name="tipoMovimento">Tipo do movimento.</param>
        /// <param name="ufCodigoIbgePessoa">Uf do ibge da pessoa.</param>
        /// <param name="movimentacaoCancelada">TRUE se a movimentação está cancelada.</param>
        /// <returns>Retorna item processado</returns>
        private static Item ProcessarItem(MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao,
            TipoMovimento tipoMovimento, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // Only Entrada is treated as an incoming movement; every other TipoMovimento value
            // falls through to the outgoing projections below.
            if (tipoMovimento == TipoMovimento.Entrada)
            {
                // An item carrying an import declaration is taken as an imported product before
                // its product-or-service type is checked, so even a service item with a
                // declaration goes to the import projection.
                if (item.DeclaracaoImportacao.IsNotNull())
                    return
                        ItemProdutoEntradaImportacaoProjection.CriarItemProdutoEntradaImportacao(item,
                            origemMovimentacao, dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);

                // Service items on entry receive no state code or cancellation flag; only product
                // items carry those.
                return item.Historico.TipoProdutoOuServico == TipoProdutoOuServico.Servico
                    ? ItemServicoEntradaProjection.CriarItemServicoEntrada(item, origemMovimentacao,
                        dataHoraMovimentacao)
                    : ItemProdutoEntradaProjection.CriarItemProdutoEntrada(item, origemMovimentacao,
                        dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);
            }

            // Outgoing items split the same way as entries but without the import case.
            return item.Historico.TipoProdutoOuServico == TipoProdutoOuServico.Servico
                ? ItemServicoSaidaProjection.CriarItemServicoSaida(item, origemMovimentacao, dataHoraMovimentacao)
                : ItemProdutoSaidaProjection.CriarItemProdutoSaida(item, origemMovimentacao, dataHoraMovimentacao,
                    ufCodigoIbgePessoa, movimentacaoCancelada);
        }

        #endregion
    }
}
