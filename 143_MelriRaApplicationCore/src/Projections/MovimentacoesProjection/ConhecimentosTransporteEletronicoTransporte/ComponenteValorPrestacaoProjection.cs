/*
 * Converts ComponenteValorPrestacao entities to DTOs and back, one at a time or as sequences; only
 * Valor and Nome are carried. The collection methods materialize the input with
 * ToListEmptyWhenNull, return Enumerable.Empty when that list has no items, and otherwise delegate
 * each element to the single-item method.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ComponenteValorPrestacaoProjection
    {
        public static ComponenteValorPrestacaoDto ProjectedAsDto(this ComponenteValorPrestacao componenteValorPrestacao)
        {
            if (!componenteValorPrestacao.IsNull())
            {
                return new ComponenteValorPrestacaoDto()
                {
                    Valor = componenteValorPrestacao.Valor,
                    Nome = componenteValorPrestacao.Nome
                };
            }
            // A null component still yields an empty DTO, never null, whereas Morfar returns null
            // for a null DTO.
            return new ComponenteValorPrestacaoDto();
        }

        public static IEnumerable<ComponenteValorPrestacaoDto> ProjectedAsCollectionDto(this IEnumerable<ComponenteValorPrestacao> componentesValorPrestacao)
        {
            var componentesValorPrestacaoList = componentesValorPrestacao.ToListEmptyWhenNull();
            if (!componentesValorPrestacaoList.Any())
            {
                return Enumerable.Empty<ComponenteValorPrestacaoDto>();
            }

            // Select is deferred, so each enumeration of the result projects the list again.
            return componentesValorPrestacaoList.Select(ProjectedAsDto);
        }

        public static ComponenteValorPrestacao Morfar(this ComponenteValorPrestacaoDto dto)
        {
            if (!dto.IsNull())
            {
                return ComponenteValorPrestacao.Criar()
                    .ComValor(dto.Valor)
                    .ComNome(dto.Nome)
                    .Build();
            }
            return null;
        }

        public static IEnumerable<ComponenteValorPrestacao> MorfarCollection(this IEnumerable<ComponenteValorPrestacaoDto> dtos)
        {
            var dtoList = dtos.ToListEmptyWhenNull();
            if (!dtoList.Any())
            {
                return Enumerable.Empty<ComponenteValorPrestacao>();
            }

            // A null element in the list becomes a null entity in the output because Morfar
            // returns null for it.
            return dtoList.Select(Morfar);
        }
    }
}
