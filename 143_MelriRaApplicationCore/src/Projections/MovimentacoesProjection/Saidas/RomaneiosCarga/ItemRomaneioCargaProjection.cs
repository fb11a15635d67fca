/*
 * Converts ItemRomaneioCarga entries to ItemRomaneioCargaDto and back, for single items and for
 * sequences. Toward the DTO, null text becomes an empty string and a null item becomes
 * ItemRomaneioCargaDtoNull. Toward the domain, Morfar feeds every DTO field into the entity
 * builder and returns null for the null-object DTO. MorfarCollection and ProjectedAsCollectionDto
 * apply the single-item methods lazily over a list built by ToListEmptyWhenNull.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosCarga
{
    public static class ItemRomaneioCargaProjection
    {
        public static ItemRomaneioCargaDto ProjectedAsDto(this ItemRomaneioCarga item)
        {
            if (!item.IsNull())
            {
                // The two reference fields use ToStringEmptyWhenDefault rather than
                // ToStringEmptyWhenNull, so a default reference value is written as an empty
                // string. Quantidade and TotalPesoBruto are copied unchanged.
                return new ItemRomaneioCargaDto
                {
                    Quantidade = item.Quantidade,
                    TotalPesoBruto = item.TotalPesoBruto,
                    CodigoInterno = item.CodigoInterno.ToStringEmptyWhenNull(),
                    ProdutoDescricao = item.ProdutoDescricao.ToStringEmptyWhenNull(),
                    ProdutoEmpresaReferencia = item.ProdutoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    MovimentacaoReferencia = item.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                    UnidadeMedida = item.UnidadeMedida.ToStringEmptyWhenNull(),
                    Localizacao = item.Localizacao.ToStringEmptyWhenNull(),
                    InformacaoAdicional = item.InformacaoAdicional.ToStringEmptyWhenNull()
                };
            }
            // A null item gives the null-object DTO, so callers always receive an instance.
            return new ItemRomaneioCargaDtoNull();
        }

        public static IEnumerable<ItemRomaneioCargaDto> ProjectedAsCollectionDto(this IEnumerable<ItemRomaneioCarga> itens)
        {
            // The input is turned into a list first, so Any and the later Select both work over
            // the same materialized items.
            var items = itens.ToListEmptyWhenNull();
            if (!items.Any()) return Enumerable.Empty<ItemRomaneioCargaDtoNull>();
            return items.Select(ProjectedAsDto);
        }

        public static ItemRomaneioCarga Morfar(this ItemRomaneioCargaDto dto)
        {
            // Each field is set through its matching Com method. Build then produces the entity,
            // with the reference strings passed exactly as they appear in the DTO.
            if (!dto.Is<ItemRomaneioCargaDtoNull>())
            {
                var item = ItemRomaneioCarga.Criar()
                    .ComCodigoInterno(dto.CodigoInterno)
                    .ComProdutoDescricao(dto.ProdutoDescricao)
                    .ComLocalizacao(dto.Localizacao)
                    .ComMovimentacaoReferencia(dto.MovimentacaoReferencia)
                    .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia)
                    .ComQuantidade(dto.Quantidade)
                    .ComUnidadeMedida(dto.UnidadeMedida)
                    .ComTotalPesoBruto(dto.TotalPesoBruto)
                    .ComInformacaoAdicional(dto.InformacaoAdicional)
                    .Build();
                return item;
            }
            // A null-object DTO yields null rather than an empty item.
            return null;
        }

        public static IEnumerable<ItemRomaneioCarga> MorfarCollection(this IEnumerable<ItemRomaneioCargaDto> dtos)
        {
            var items = dtos.ToListEmptyWhenNull();
            if (!items.Any()) return Enumerable.Empty<ItemRomaneioCarga>();
            // Because Morfar returns null for null-object DTOs, such entries appear as null
            // elements in the resulting sequence.
            return items.Select(Morfar);
        }
    }
}
