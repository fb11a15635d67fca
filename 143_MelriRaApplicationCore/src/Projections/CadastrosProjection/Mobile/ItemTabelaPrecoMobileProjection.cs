/*
 * Maps price-table items to the mobile DTO, copying the price into Valor and the referenced price
 * table as text; the collection method runs each item through the single-item mapper.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ItemTabelaPrecoMobileProjection
    {
        public static ItemTabelaPrecoMobileDto ProjectedAsDto(this ItemTabela itemTabelaPreco)
        {
            // A null item yields a DTO with default fields instead of throwing, so callers can
            // project without checking first.
            if (HelperObject.IsNull(itemTabelaPreco))
                return new ItemTabelaPrecoMobileDto();

            return new ItemTabelaPrecoMobileDto
                   {
                       Valor = itemTabelaPreco.Preco,
                       TabelaPrecoReferencia = itemTabelaPreco.TabelaPrecoReferencia.ToStringEmptyWhenDefault()
                   };
        }

        public static IEnumerable<ItemTabelaPrecoMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<ItemTabela> itensTabelaPreco)
        {
            var itensTabelaPrecoEncontrados = itensTabelaPreco.ToListEmptyWhenNull();

            if (!itensTabelaPrecoEncontrados.Any())
                return Enumerable.Empty<ItemTabelaPrecoMobileDto>();

            // Select is deferred, so each enumeration of the result runs ProjectedAsDto again over
            // the buffered list.
            return itensTabelaPrecoEncontrados.Select(ProjectedAsDto);
        }
    }
}
