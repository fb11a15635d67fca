/*
 * Maps Shopee attribute options between OpcaoAtributo and AtributoOpcaoDto, singly or as
 * collections. Null or empty collections become empty sequences, and a null option becomes a
 * default DTO rather than a null object.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class OpcaoAtributoProjection
    {
        public static AtributoOpcaoDto ProjectedAsDto(this OpcaoAtributo opcao)
        {
            // A plain AtributoOpcaoDto is returned here, not a null-object subtype, so Morfar
            // cannot tell it apart and will build an OpcaoAtributo from whatever defaults that DTO
            // holds.
            if (opcao.IsNull())
                return new AtributoOpcaoDto();

            // Each string field is normalised with ToStringEmptyWhenNull, so the DTO holds empty
            // strings where the entity had null.
            return new AtributoOpcaoDto
            {
                Valor = opcao.Valor.ToStringEmptyWhenNull(),
                Id = opcao.Id.ToStringEmptyWhenNull(),
                Unidade = opcao.Unidade.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<AtributoOpcaoDto> ProjectedAsCollectionDto(this IEnumerable<OpcaoAtributo> opcoes)
        {
            var lista = opcoes.ToListEmptyWhenNull();

            return !lista.Any()
                ? Enumerable.Empty<AtributoOpcaoDto>()
                : lista.Select(ProjectedAsDto);
        }

        public static OpcaoAtributo Morfar(this AtributoOpcaoDto dto)
        {
            // Values are passed through unchanged, including empty strings produced by the forward
            // projection.
            return OpcaoAtributo.Criar()
                                .ComValor(dto.Valor)
                                .ComId(dto.Id)
                                .ComUnidade(dto.Unidade);
        }

        public static IEnumerable<OpcaoAtributo> MorfarCollection(this IEnumerable<AtributoOpcaoDto> dtos)
        {
            var lista = dtos.ToListEmptyWhenNull();

            // An empty result is Enumerable.Empty, so callers never receive null from this method.
            return !lista.Any()
                 ? Enumerable.Empty<OpcaoAtributo>()
                 : lista.Select(Morfar);
        }
    }
}
