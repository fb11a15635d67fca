/*
 * Maps indirect-cost entities and their items to DTOs and back. A null CustoIndireto projects to
 * CustoIndiretoDtoNull, and Morfar turns a CustoIndiretoDtoNull back into null. A null item
 * instead projects to an empty ItemCustoIndiretoDto, so item collections never hold a null-object
 * marker. Every collection helper returns an empty sequence for an empty list and otherwise
 * projects each element lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.CustosIndiretos
{
    public static class CustoIndiretoProjection
    {
        public static CustoIndiretoDto ProjectedAsDto(this CustoIndireto custo)
        {
            return HelperObject.IsNull(custo) ? 
                    (CustoIndiretoDto) new CustoIndiretoDtoNull() :
                    (CustoIndiretoDto) 
                            new CustoIndiretoDto
                                {
                                    DataReferencia = custo.DataReferencia,
                                    Incidencias = custo.IncidenciasCustoIndireto.ProjectedAsCollectionDto()
                                }
                                .ProjectedAsDto(custo);
        }

        public static IEnumerable<CustoIndiretoDto> ProjectedAsCollectionDto(this IEnumerable<CustoIndireto> custos)
        {
            var custosConverter = custos.ToListEmptyWhenNull();
            return custosConverter.Any() 
                    ? custosConverter.Select(ProjectedAsDto) 
                    : Enumerable.Empty<CustoIndiretoDtoNull>();
        }

        public static CustoIndireto Morfar(this CustoIndiretoDto dto, string empresaReferencia)
        {
            // The factory chain is finished only by Criar. Its setter order differs from
            // CustoProjection.Morfar, with the incidences set before Ativo, Id and Versao.
            return HelperObject.Is<CustoIndiretoDtoNull>(dto) ? null : FluentFactory<CustoIndiretoFactory>.Init()
                    .SetarDataReferencia(dto.DataReferencia)
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarIncidenciasCustoIndireto(dto.Incidencias.MorfarCollection())
                    .SetarAtivo(dto.Ativo)
                    .SetarId(dto.Id)
                    .SetarVersao(dto.Versao)
                    .Criar();
        }

        public static ItemCustoIndiretoDto ProjectedAsDto(this ItemCustoIndireto itemCusto)
        {
            // A null item yields a DTO with no fields set instead of a null value.
            return itemCusto is null ? new ItemCustoIndiretoDto() : 
                    new ItemCustoIndiretoDto
                    {
                        Descricao = itemCusto.Descricao.ToStringEmptyWhenNull(),
                        IncidenciaReferencia = itemCusto.IncidenciaReferencia.ToStringEmptyWhenDefault(),
                        Valor = itemCusto.Valor
                    };
        }

        public static IEnumerable<ItemCustoIndiretoDto> ProjectedAsCollectionDto(this IEnumerable<ItemCustoIndireto> itens)
        {
            var itensConverter = itens.ToListEmptyWhenNull();
            return itensConverter.Any() 
                    ? itensConverter.Select(ProjectedAsDto) 
                    : Enumerable.Empty<ItemCustoIndiretoDto>();
        }

        public static ItemCustoIndireto Morfar(this ItemCustoIndiretoDto dto)
        {
            // The value returned is whatever the last builder call ComValor returns, and it is
            // typed as ItemCustoIndireto.
            return ItemCustoIndireto.Criar()
                .ComDescricao(dto.Descricao)
                .ComIncidenciaReferencia(dto.IncidenciaReferencia)
                .ComValor(dto.Valor);
        }

        public static IEnumerable<ItemCustoIndireto> MorfarCollection(this IEnumerable<ItemCustoIndiretoDto> dtos)
        {
            var dtosConvert = dtos.ToListEmptyWhenNull();
            // The method group Morfar resolves to the ItemCustoIndiretoDto overload, so each DTO
            // becomes an item only when the result is enumerated.
            return dtosConvert.Any() ? dtosConvert.Select(Morfar) : Enumerable.Empty<ItemCustoIndireto>();
        }
    }
}
