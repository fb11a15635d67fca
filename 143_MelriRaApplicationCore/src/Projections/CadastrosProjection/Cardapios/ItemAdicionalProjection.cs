/*
 * Maps the extra items offered on a cardapio between domain objects and DTOs: order, the
 * referenced company product, screen text and the minimum and maximum quantity. Single-item
 * methods do the field copy, and the collection methods wrap them in lazy Select calls that fall
 * back to an empty sequence for null or empty input. CardapioProjection's menu item projection can
 * use these methods for its extras.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Cardapios
{
    public static class ItemAdicionalProjection
    {
        public static ItemAdicionalDto ProjectedAsDto(this ItemAdicional itemAdicional)
        {
            return new ItemAdicionalDto
            {
                Ordem = itemAdicional.Ordem,
                ProdutoEmpresaReferencia = itemAdicional.ProdutoEmpresaReferencia.ToString(),
                DescricaoTela = itemAdicional.DescricaoTela.ToStringEmptyWhenNull(),
                QuantidadeMinima = itemAdicional.QuantidadeMinima,
                QuantidadeMaxima = itemAdicional.QuantidadeMaxima
            };
        }

        public static IEnumerable<ItemAdicionalDto> ProjectedAsCollectionDto(this IEnumerable<ItemAdicional> itensAdicional)
        {
            var itensAdicionalList = itensAdicional.ToListEmptyWhenNull();
            return itensAdicionalList.Any() ? itensAdicionalList.Select(ProjectedAsDto) : Enumerable.Empty<ItemAdicionalDto>();
        }

        public static ItemAdicional Morfar(this ItemAdicionalDto dto)
        {
            // A null DTO yields null, so MorfarCollection keeps a null entry wherever the input
            // list held a null DTO.
            if (dto.IsNull()) return null;

            return ItemAdicional.Criar()
                                .ComDescricaoTela(dto.DescricaoTela)
                                .ComOrdem(dto.Ordem)
                                .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia)
                                .ComQuantidadeMinima(dto.QuantidadeMinima)
                                .ComQuantidadeMaxima(dto.QuantidadeMaxima);
        }

        public static IEnumerable<ItemAdicional> MorfarCollection(this IEnumerable<ItemAdicionalDto> dtos)
        {
            var itensAdicionalList = dtos.ToListEmptyWhenNull();

            // A null or empty list gives an empty sequence, never null, and each element is
            // converted lazily when the result is enumerated.
            return itensAdicionalList.Any() ? itensAdicionalList.Select(Morfar) : Enumerable.Empty<ItemAdicional>();
        }
    }
}
