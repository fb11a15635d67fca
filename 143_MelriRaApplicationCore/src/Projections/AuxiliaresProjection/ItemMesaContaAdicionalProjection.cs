/*
 * Converts restaurant table-bill add-on items between the domain entity and its DTO, either one at
 * a time or as collections. Each collection method first builds a list, returns an empty sequence
 * when the list has no elements, and otherwise maps it lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ItemMesaContaAdicionalProjection
    {
        /// <summary>
        /// The product reference is turned into a string with ToStringEmptyWhenDefault and the
        /// price table reference with ToStringEmptyWhenNull.
        /// </summary>
        public static ItemMesaContaAdicionalDto ProjectedAsDto(this ItemMesaContaAdicional adicional)
        {
            return new ItemMesaContaAdicionalDto()
            {
                Quantidade = adicional.Quantidade,
                PrecoUnitario = adicional.PrecoUnitario,
                DescricaoTela = adicional.DescricaoTela.ToStringEmptyWhenNull(),
                ProdutoEmpresaReferencia = adicional.ProdutoEmpresaReferencia.ToStringEmptyWhenDefault(),
                TabelaPrecoReferencia = adicional.TabelaPrecoReferencia.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<ItemMesaContaAdicionalDto> ProjectedAsCollectionDto(
            this IEnumerable<ItemMesaContaAdicional> adicionais)
        {
            var lista = adicionais.ToListEmptyWhenNull();
            if (!lista.Any())
            {
                return Enumerable.Empty<ItemMesaContaAdicionalDto>();
            }
            return lista.Select(ProjectedAsDto);
        }

        /// <summary>
        /// No Build call ends this chain. The result of ComProdutoEmpresaReferencia is returned as
        /// the entity itself, so this method depends on that call returning an
        /// ItemMesaContaAdicional. The price table reference goes through ToStringEmptyWhenNull
        /// before it reaches the builder.
        /// </summary>
        public static ItemMesaContaAdicional Morfar(this ItemMesaContaAdicionalDto dto)
        {
            return ItemMesaContaAdicional.Criar()
                .ComQuantidade(dto.Quantidade)
                .ComPrecoUnitario(dto.PrecoUnitario)
                .ComDescricaoTela(dto.DescricaoTela)
                .ComTabelaPreco(dto.TabelaPrecoReferencia.ToStringEmptyWhenNull())
                .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia);
        }

        public static IEnumerable<ItemMesaContaAdicional> MorfarCollection(this IEnumerable<ItemMesaContaAdicionalDto> dtos)
        {
            // Listing first keeps the emptiness check and the mapping on one enumeration of dtos.
            var lista = dtos.ToListEmptyWhenNull();
            if (!lista.Any())
            {
                return Enumerable.Empty<ItemMesaContaAdicional>();
            }
            return lista.Select(Morfar);
        }
    }
}
