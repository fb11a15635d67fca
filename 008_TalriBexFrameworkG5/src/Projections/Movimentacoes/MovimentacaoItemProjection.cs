/*
 * Picks, for each movement item, which item projection builds its Item, based on whether the
 * movement is an entry and on the item's type and attached records. ProcessarItens passes the same
 * movement-level values (origin, date and time, movement type, state IBGE code and cancelled flag)
 * to every item and materialises the list. Service projections receive only origin and date, while
 * product projections also receive the state code and cancelled flag.
 */
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkG5.Projections.Movimentacoes.ItensMovimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes
{
    public static class MovimentacaoItemProjection
    {
        // Métodos de extensão

        public static IEnumerable<Item> ProcessarItens(this IEnumerable<MovimentacaoItem> itens, int origemMovimentacao, DateTime dataHoraMovimentacao, TipoMovimento tipoMovimento, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            return itens
                .Select(m => ProcessarItem(m, origemMovimentacao, dataHoraMovimentacao, tipoMovimento, ufCodigoIbgePessoa, movimentacaoCancelada))
                .ToList();
        }

        // Métodos privados

        private static Item ProcessarItem(MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao,
            TipoMovimento tipoMovimento, int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // For entries, import declaration records are checked first, so an item that has both
            // import records and the fuel type goes to the import projection.
            if (tipoMovimento == TipoMovimento.Entrada)
            {
                if (item.MovimentacoesItemDecImp?.Any() == true)
                    return ItemProdutoEntradaImportacaoProjection.CriarItemProdutoEntradaImportacao(item, origemMovimentacao, dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);
                if (item.TipoItemMovimentacao == TipoItemMovimentacao.Combustivel &&
                    item.MovimentacoesItemLmcCompra?.Any() == true)
                    return ItemProdutoEntradaCombustivelProjection.CriarItemProdutoEntradaCombustivel(item, origemMovimentacao, dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);
                // A fuel entry item with no purchase LMC records has its TipoItemMovimentacao
                // rewritten to Produto on the item itself, so the caller's item keeps the Produto
                // type afterwards and the generic product entry projection builds it.
                if (item.TipoItemMovimentacao == TipoItemMovimentacao.Combustivel &&
                    item.MovimentacoesItemLmcCompra?.Any() != true)
                    item.TipoItemMovimentacao = TipoItemMovimentacao.Produto;

                // Only Servicos goes to the service projection; every other type remaining at this
                // point is built as a product entry.
                return item.TipoItemMovimentacao == TipoItemMovimentacao.Servicos
                    ? ItemServicoEntradaProjection.CriarItemServicoEntrada(item, origemMovimentacao, dataHoraMovimentacao)
                    : ItemProdutoEntradaProjection.CriarItemProdutoEntrada(item, origemMovimentacao, dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);
            }
            
            // Any movement type other than Entrada reaches this point and is treated as an exit,
            // with no check of import or LMC records.
            if (item.TipoItemMovimentacao == TipoItemMovimentacao.Servicos)
                return ItemServicoSaidaProjection.CriarItemServicoSaida(item, origemMovimentacao, dataHoraMovimentacao);
            if (item.TipoItemMovimentacao == TipoItemMovimentacao.Combustivel)
                return ItemProdutoSaidaCombustivelProjection.CriarItemProdutoCombustivelSaida(item, origemMovimentacao, dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);

            // Any type that is neither Servicos nor Combustivel falls through to the generic
            // product exit projection.
            return ItemProdutoSaidaProjection.CriarItemProdutoSaida(item, origemMovimentacao, dataHoraMovimentacao, ufCodigoIbgePessoa, movimentacaoCancelada);
        }
    }
}
