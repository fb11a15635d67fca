/*
 * Turns each movement item into a framework Item, choosing the entry or exit item projection from
 * the movement type. The header values (origin, timestamp, person state code, cancelled flag) are
 * the same for every item in one call.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Types;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes
{
    public static class MovimentacaoItemProjection
    {
        public static IEnumerable<Item> ProcessarItens(this IEnumerable<MovimentacaoItem> itens,
            int origemMovimentacao, System.DateTime dataHoraMovimentacao, TipoMovimento tipoMovimento,
            int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // ToList runs the projection once, right away, so callers get a materialised list and
            // enumerating it again does not rebuild the items.
            return itens.Select(m => ProcessarItem(m, origemMovimentacao, dataHoraMovimentacao, tipoMovimento,
                ufCodigoIbgePessoa, movimentacaoCancelada)).ToList();
        }

        private static Item ProcessarItem(MovimentacaoItem item, int origemMovimentacao,
            System.DateTime dataHoraMovimentacao, TipoMovimento tipoMovimento,
            int ufCodigoIbgePessoa, bool movimentacaoCancelada)
        {
            // Only TipoMovimento.Entrada goes to the entry projection; every other movement type
            // falls through to the exit projection below.
            if (tipoMovimento == TipoMovimento.Entrada)
                return ItemProdutoEntradaProjection.CriarItemProdutoEntrada(item, origemMovimentacao, dataHoraMovimentacao,
                    ufCodigoIbgePessoa, movimentacaoCancelada);

            return ItemProdutoSaidaProjection.CriarItemProdutoSaida(item, origemMovimentacao, dataHoraMovimentacao, 
                ufCodigoIbgePessoa, movimentacaoCancelada);
        }
    }
}
