/*
 * Converts the guest-count price entries (PrecoPorQuantidadeHospede), the innermost level under
 * each price period, between entity and DTO. Apart from Id, Ativo and Versao on the way back, only
 * QuantidadeHospede and the price are mapped. The entity's Preco appears on the DTO as
 * PrecoPeriodo and is fed back through SetarPrecoPorHospede.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.AgrupamentoQuartos
{
    public static class PrecoPorQuantidadeHospedeProjection
    {
        public static PrecoPorQuantidadeHospedeDto ProjectedAsDto(this PrecoPorQuantidadeHospede periodoPrecoQuarto)
        {
            // A null entry is projected as a PrecoPorQuantidadeHospedeDtoNull rather than null.
            if (HelperObject.IsNull(periodoPrecoQuarto))
                return new PrecoPorQuantidadeHospedeDtoNull();

            return (PrecoPorQuantidadeHospedeDto)(HelperObject.IsNull(periodoPrecoQuarto)
                ? new PrecoPorQuantidadeHospedeDtoNull()
                : EntityProjection.ProjectedAsDto(new PrecoPorQuantidadeHospedeDto
                {
                    QuantidadeHospede = periodoPrecoQuarto.QuantidadeHospede,
                    PrecoPeriodo = periodoPrecoQuarto.Preco,
                }, periodoPrecoQuarto));
        }

        public static IEnumerable<PrecoPorQuantidadeHospedeDto> ProjectedAsCollectionDto(this IEnumerable<PrecoPorQuantidadeHospede> periodoPrecoQuartos)
        {
            var precoPorQuantidadeHospede = periodoPrecoQuartos.ToListEmptyWhenNull();
            // An empty list gives an empty sequence typed with the null-object DTO, which still
            // satisfies the IEnumerable<PrecoPorQuantidadeHospedeDto> return type.
            if (!precoPorQuantidadeHospede.Any())
                return Enumerable.Empty<PrecoPorQuantidadeHospedeDtoNull>();

            return precoPorQuantidadeHospede.Select(ProjectedAsDto);
        }

        public static PrecoPorQuantidadeHospede Morfar(this PrecoPorQuantidadeHospedeDto periodoPrecoQuartoDto)
        {
            // Unlike the two outer levels, no company reference is set here. A null-object DTO
            // maps to a null entity.
            return periodoPrecoQuartoDto.Is<PrecoPorQuantidadeHospedeDtoNull>()
                ? default(PrecoPorQuantidadeHospede)
                : FluentFactory<PrecoPorQuantidadeHospedeFactory>.Init()
                        .SetarId(periodoPrecoQuartoDto.Id)
                        .SetarAtivo(periodoPrecoQuartoDto.Ativo)
                        .SetarVersao(periodoPrecoQuartoDto.Versao)
                        .SetarQuantidadeHospede(periodoPrecoQuartoDto.QuantidadeHospede)
                        .SetarPrecoPorHospede(periodoPrecoQuartoDto.PrecoPeriodo)
                    .Criar();
        }

        public static IEnumerable<PrecoPorQuantidadeHospede> MorfarCollection(this IEnumerable<PrecoPorQuantidadeHospedeDto> periodoPrecoQuarto)
        {
            // As in PeriodoPrecoQuartoProjection, only the emptiness check uses the helper's list.
            // Entries are converted lazily from the original sequence on each enumeration.
            return
                periodoPrecoQuarto.ToListEmptyWhenNull().Any()
                ? periodoPrecoQuarto.Select(x => x.Morfar())
                : Enumerable.Empty<PrecoPorQuantidadeHospede>();
        }
    }
}
