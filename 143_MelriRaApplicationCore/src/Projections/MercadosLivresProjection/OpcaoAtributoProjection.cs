/*
 * Converts between the OpcaoAtributo domain object and AtributoOpcaoDto in both directions, either
 * one item or a sequence at a time. ProjectedAsDto and Morfar map the two fields Valor and Id. The
 * collection methods first normalize their input with HelperIEnumerable.ToListEmptyWhenNull and
 * then apply the single-item method to each element.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MercadosLivresProjection
{
    public static class OpcaoAtributoProjection
    {
        public static Application.Main.Dto.MercadosLivres.AtributoOpcaoDto ProjectedAsDto(this Domain.Main.Aggregates.MercadosLivresAgg.OpcaoAtributo opcao)
        {
            // A null option still yields a DTO, a freshly constructed AtributoOpcaoDto with that
            // class's defaults, so this method never returns null.
            if (HelperObject.IsNull(opcao))
            {
                return new Application.Main.Dto.MercadosLivres.AtributoOpcaoDto();
            }

            return new Application.Main.Dto.MercadosLivres.AtributoOpcaoDto
            {
                Valor = HelperString.ToStringEmptyWhenNull(opcao.Valor),
                Id = HelperString.ToStringEmptyWhenNull(opcao.Id)
            };
        }

        public static IEnumerable<Application.Main.Dto.MercadosLivres.AtributoOpcaoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MercadosLivresAgg.OpcaoAtributo> opcoes)
        {
            var opcoesList = HelperIEnumerable.ToListEmptyWhenNull(opcoes);

            if (!opcoesList.Any())
            {
                return Enumerable.Empty<Application.Main.Dto.MercadosLivres.AtributoOpcaoDto>();
            }

            // Select is deferred and not followed by ToList, so ProjectedAsDto runs again each
            // time the caller enumerates the result.
            return opcoesList.Select(ProjectedAsDto);
        }

        public static Domain.Main.Aggregates.MercadosLivresAgg.OpcaoAtributo Morfar(this Application.Main.Dto.MercadosLivres.AtributoOpcaoDto dto)
        {
            // DTO strings are passed to ComValor and ComId as they are, without the IsEmptyUseNull
            // step that the Variacao mappings apply.
            return Domain.Main.Aggregates.MercadosLivresAgg.OpcaoAtributo.Criar()
                .ComValor(dto.Valor)
                .ComId(dto.Id);
        }
        public static IEnumerable<Domain.Main.Aggregates.MercadosLivresAgg.OpcaoAtributo> MorfarCollection(this IEnumerable<Application.Main.Dto.MercadosLivres.AtributoOpcaoDto> dtos)
        {
            var dtosList = HelperIEnumerable.ToListEmptyWhenNull(dtos);

            if (!dtosList.Any())
            {
                return Enumerable.Empty<Domain.Main.Aggregates.MercadosLivresAgg.OpcaoAtributo>();
            }

            // This is deferred like ProjectedAsCollectionDto, so Morfar runs on each enumeration
            // of the returned sequence.
            return dtosList.Select(Morfar);
        }
    }
}
