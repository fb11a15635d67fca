/*
 * Maps cost entities and their incidence items to DTOs and back. A null Custo becomes a
 * CustoDtoNull, and Morfar turns a CustoDtoNull back into a null entity, so the two directions
 * agree on "no cost". Each collection helper builds its list once, returns an empty sequence when
 * the list has no elements, and otherwise projects each element lazily through the matching
 * single-item method.
 */
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.Custos
{
    public static class CustoProjection
    {
        public static CustoDto ProjectedAsDto(this Custo custo)
        {
            // The casts to CustoDto give both branches of the conditional the same type.
            return HelperObject.IsNull(custo) ? 
                (CustoDto) new CustoDtoNull() : 
                (CustoDto) new CustoDto
                    {
                        Descricao = custo.Descricao.ToStringEmptyWhenNull(),
                        PercentualLucro = custo.PercentualLucro,
                        Incidencias = custo.Incidencias.ProjectedAsCollectionDto()
                    }.ProjectedAsDto(custo);
        }

        public static IEnumerable<ItemCustoDto> ProjectedAsCollectionDto(this IEnumerable<ItemCusto> itens)
        {
            var itensConverter = itens.ToListEmptyWhenNull();
            // The method group ProjectedAsDto resolves to the ItemCusto overload because of the
            // element type.
            return itensConverter.Any() ? itensConverter.Select(ProjectedAsDto) : Enumerable.Empty<ItemCustoDto>();
        }

        public static ItemCustoDto ProjectedAsDto(this ItemCusto itemCusto)
        {
            return new ItemCustoDto
            {
                IncidenciaCustoReferencia = itemCusto.IncidenciaCustoReferencia.ToStringEmptyWhenDefault(),
                Descricao = itemCusto.Descricao.ToStringEmptyWhenNull(),
                Percentual = itemCusto.Percentual
            };
        }

        public static IEnumerable<CustoDto> ProjectedAsCollectionDto(this IEnumerable<Custo> custos)
        {
            var custosConverter = custos.ToListEmptyWhenNull();
            return custosConverter.Any() ? custosConverter.Select(ProjectedAsDto) : Enumerable.Empty<CustoDto>();
        }

        public static Custo Morfar(this CustoDto custoDto, string empresaReferencia)
        {
            // empresaReferencia comes from the caller, not the DTO. The setters feed the factory,
            // and nothing is built until Criar runs at the end of the chain.
            return HelperObject.Is<CustoDtoNull>(custoDto) ? null : FluentFactory<CustoFactory>.Init()
                .SetarId(custoDto.Id)
                .SetarDescricao(custoDto.Descricao)
                .SetarAtivo(custoDto.Ativo)
                .SetarVersao(custoDto.Versao)

                .SetarEmpresaReferencia(empresaReferencia)
                .SetarDescricao(custoDto.Descricao)
                .SetarPercentualLucro(custoDto.PercentualLucro)
                .SetarIncidencias(custoDto.Incidencias.MorfarCollection())
                .Criar();
        }

        public static IEnumerable<ItemCusto> MorfarCollection(this IEnumerable<ItemCustoDto> itensCusto)
        {
            var itensCustoConverter = itensCusto.ToListEmptyWhenNull();
            // Each DTO is turned into an ItemCusto only when the result is enumerated.
            return itensCustoConverter.Any() ? itensCustoConverter.Select(Morfar) : Enumerable.Empty<ItemCusto>();
        }

        public static ItemCusto Morfar(this ItemCustoDto itemCustoDto)
        {
            // The item is created through its own builder and finished by Build.
            return ItemCusto.Criar()
                .ComIncidenciaCustoReferencia(itemCustoDto.IncidenciaCustoReferencia)
                .ComDescricao(itemCustoDto.Descricao)
                .ComPercentual(itemCustoDto.Percentual)
                .Build();
        }
    }
}
