/*
 * Maps a quick menu's additional items between ItemAdicionalMenuRapido and its DTO, one item or a
 * sequence at a time, with the DTO carrying the product reference as a string. The collection
 * methods list their input and return an empty sequence when it has no items; otherwise they map
 * lazily with the single-item methods.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido
{
    public static class ItemAdicionalMenuProjection
    {
        /// <summary>
        /// There is no null check here, so every element passed in must be non-null. The product
        /// reference is converted to a string with ToString.
        /// </summary>
        public static ItemAdicionalMenuRapidoDto ProjectedAsDto(this ItemAdicionalMenuRapido itemAdicional)
        {
            return new ItemAdicionalMenuRapidoDto()
            {
                Ordem = itemAdicional.Ordem,
                ProdutoEmpresaReferencia = itemAdicional.ProdutoEmpresaReferencia.ToString(),
                DescricaoTela = itemAdicional.DescricaoTela.ToStringEmptyWhenNull(),
                QuantidadeMinima = itemAdicional.QuantidadeMinima,
                QuantidadeMaxima = itemAdicional.QuantidadeMaxima
            };
        }

        public static IEnumerable<ItemAdicionalMenuRapidoDto> ProjectedAsCollectionDto(this IEnumerable<ItemAdicionalMenuRapido> itensAdicional)
        {
            var itens = itensAdicional.ToListEmptyWhenNull();

            if (!itens.Any())
                return Enumerable.Empty<ItemAdicionalMenuRapidoDto>();
            
            return itens.Select(ProjectedAsDto);
        }
        

        public static ItemAdicionalMenuRapido Morfar(this ItemAdicionalMenuRapidoDto dto)
        {
            // Unlike the group and iFood mappings, absence here is marked by a null dto rather
            // than by a sentinel type.
            return dto.IsNull()
                ? null
                : ItemAdicionalMenuRapido.Criar()
                .ComDescricaoTela(dto.DescricaoTela)
                .ComOrdem(dto.Ordem)
                .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia)
                .ComQuantidadeMinima(dto.QuantidadeMinima)
                .ComQuantidadeMaxima(dto.QuantidadeMaxima);
        }

        public static IEnumerable<ItemAdicionalMenuRapido> MorfarCollection(this IEnumerable<ItemAdicionalMenuRapidoDto> dtos)
        {
            var itens = dtos.ToListEmptyWhenNull();

            if (!itens.Any())
                return Enumerable.Empty<ItemAdicionalMenuRapido>();
            
            // Select is deferred, so the items are built each time the result is enumerated.
            return itens.Select(Morfar);
        }
    }
}
