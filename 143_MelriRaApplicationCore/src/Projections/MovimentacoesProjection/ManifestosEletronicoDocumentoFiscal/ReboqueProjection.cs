/*
 * Converts trailers between domain Reboque and ReboqueDto, handing the vehicle and owner parts to
 * their own projections. The DTO direction returns an empty ReboqueDto for a null trailer. The
 * domain direction builds through VeiculoFactory and returns null for a null DTO. The collection
 * helpers return an empty sequence when there is nothing to map.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ReboqueProjection
    {
        public static ReboqueDto ProjectedAsDto(this Reboque reboque)
        {
            if (!reboque.IsNull())
            {
                return new ReboqueDto
                {
                    Veiculo = reboque.Veiculo.ProjectedAsDto(),
                    ProprietarioVeiculo = reboque.Proprietario.ProjectedAsDto(),
                    CodigoAgendamentoPorto = reboque.CodigoAgendamentoPorto.ToStringEmptyWhenNull()
                };
            }
            return new ReboqueDto();
        }

        public static IEnumerable<ReboqueDto> ProjectedAsCollectionDto(this IEnumerable<Reboque> reboques)
        {
            var enumerable = reboques.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                return Enumerable.Empty<ReboqueDto>();
            }

            return enumerable.Select(ProjectedAsDto);
        }

        public static Reboque Morfar(this ReboqueDto dto)
        {
            // The factory is marked as not a traction vehicle before Criar, and the result is cast
            // with as. If Criar returns anything other than a Reboque, the method yields null
            // instead of throwing.
            if (!dto.IsNull())
                return FluentFactory<VeiculoFactory>.Init()
                    .SetarIsVeiculoTracao(false)
                    .SetarVeiculo(dto.Veiculo.Morfar())
                    .SetarProprietario(dto.ProprietarioVeiculo.Morfar())
                    .SetarCodigoAgendamentoPorto(dto.CodigoAgendamentoPorto)
                    .Criar() as Reboque;
            return null;
        }

        public static IEnumerable<Reboque> MorfarCollection(this IEnumerable<ReboqueDto> dtos)
        {
            var enumerable = dtos.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                return Enumerable.Empty<Reboque>();
            }

            // A null entry in dtos maps to a null Reboque in this lazily evaluated result.
            return enumerable.Select(Morfar);
        }
    }
}
