/*
 * Converts ServicoMultimodal entities to DTOs and back, singly or as sequences; the access key is
 * the only field carried. The collection methods materialize input with ToListEmptyWhenNull,
 * return Enumerable.Empty when the list has no items, and otherwise project each element lazily
 * with Select.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ServicoMultimodalProjection
    {
        public static ServicoMultimodalDto ProjectedAsDto(this ServicoMultimodal servicoMultimodal)
        {
            if (!servicoMultimodal.IsNull())
            {
                return new ServicoMultimodalDto()
                {
                    ChaveAcesso = servicoMultimodal.ChaveAcesso.ToStringEmptyWhenNull(),
                };

            }
            // A null entity still produces an empty DTO rather than null.
            return new ServicoMultimodalDto();
        }

        public static IEnumerable<ServicoMultimodalDto> ProjectedAsCollectionDto(this IEnumerable<ServicoMultimodal> servicosMultimodal)
        {
            var servicosMultimodalList = servicosMultimodal.ToListEmptyWhenNull();
            if (!servicosMultimodalList.Any())
            {
                return Enumerable.Empty<ServicoMultimodalDto>();
            }

            return servicosMultimodalList.Select(ProjectedAsDto);
        }

        public static ServicoMultimodal Morfar(this ServicoMultimodalDto dto)
        {
            if (!dto.IsNull())
            {
                return ServicoMultimodal.Criar()
                    .ComChaveAcesso(dto.ChaveAcesso)
                    .Build();
            }
            // A null DTO maps to a null entity, the reverse of ProjectedAsDto's behaviour for null
            // input.
            return null;
        }

        public static IEnumerable<ServicoMultimodal> MorfarCollection(this IEnumerable<ServicoMultimodalDto> dtos)
        {
            var dtoList = dtos.ToListEmptyWhenNull();
            if (!dtoList.Any())
            {
                return Enumerable.Empty<ServicoMultimodal>();
            }

            // Deferred Select: each enumeration rebuilds the entities, so repeated enumeration
            // yields new instances.
            return dtoList.Select(Morfar);
        }
    }
}
