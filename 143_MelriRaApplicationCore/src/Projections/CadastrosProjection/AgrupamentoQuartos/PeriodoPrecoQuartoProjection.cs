/*
 * Maps the price periods of a room grouping (PeriodoPrecoQuarto) to PeriodoPrecoQuartoDto and
 * back. This sits one level below AgrupamentoQuartoProjection and one level above
 * PrecoPorQuantidadeHospedeProjection. The DTO direction renames the validity dates to
 * DataHoraVigenciaInicial and DataHoraVigenciaFinal and recurses into the guest-count prices. The
 * entity direction rebuilds each period through PeriodoPrecoQuartoFactory, stamping it with the
 * company reference handed down from the grouping.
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
    public static class PeriodoPrecoQuartoProjection
    {
        public static PeriodoPrecoQuartoDto ProjectedAsDto(this PeriodoPrecoQuarto periodoPrecoQuarto)
        {
            // A null period is projected as a PeriodoPrecoQuartoDtoNull instead of null.
            if (HelperObject.IsNull(periodoPrecoQuarto))
                return new PeriodoPrecoQuartoDtoNull();

            // AgrupamentoReferencia and Descricao pass through ToStringOrEmpty, and
            // PrecoPorQuantidadeHospede is projected per element. For example, a period with three
            // guest-count prices yields a DTO whose PrecoPorQuantidadeHospede produces three DTOs
            // when enumerated.
            return (PeriodoPrecoQuartoDto)(HelperObject.IsNull(periodoPrecoQuarto)
                ? new PeriodoPrecoQuartoDtoNull()
                : EntityProjection.ProjectedAsDto(new PeriodoPrecoQuartoDto
                {
                    AgrupamentoReferencia = periodoPrecoQuarto.AgrupamentoReferencia.ToStringOrEmpty(),
                    DataHoraVigenciaInicial = periodoPrecoQuarto.DataVigenciaInicial,
                    DataHoraVigenciaFinal = periodoPrecoQuarto.DataVigenciaFinal,
                    Descricao = periodoPrecoQuarto.Descricao.ToStringOrEmpty(),
                    EstadiaMinima = periodoPrecoQuarto.EstadiaMinima,
                    PrecoPorQuantidadeHospede = periodoPrecoQuarto.PrecoPorQuantidadeHospede.ProjectedAsCollectionDto()
                }, periodoPrecoQuarto));
        }

        public static IEnumerable<PeriodoPrecoQuartoDto> ProjectedAsCollectionDto(this IEnumerable<PeriodoPrecoQuarto> periodoPrecoQuartos)
        {
            var periodoPrecoQuarto = periodoPrecoQuartos.ToListEmptyWhenNull();
            // When there are no periods, the result is an empty sequence typed with the
            // null-object DTO.
            if (!periodoPrecoQuarto.Any())
                return Enumerable.Empty<PeriodoPrecoQuartoDtoNull>();

            return periodoPrecoQuarto.Select(ProjectedAsDto);
        }

        public static PeriodoPrecoQuarto Morfar(this PeriodoPrecoQuartoDto periodoPrecoQuartoDto, string empresaReferencia)
        {
            // Null-object DTOs become a null entity. The DTO carries no company field, so
            // empresaReferencia comes from the caller; the guest-count prices are rebuilt without
            // it.
            return periodoPrecoQuartoDto.Is<PeriodoPrecoQuartoDtoNull>()
                ? default(PeriodoPrecoQuarto)
                : FluentFactory<PeriodoPrecoQuartoFactory>.Init()
                        .SetarId(periodoPrecoQuartoDto.Id)
                        .SetarAtivo(periodoPrecoQuartoDto.Ativo)
                        .SetarVersao(periodoPrecoQuartoDto.Versao)
                        .SetarEmpresaReferencia(empresaReferencia)
                        .SetarAgrupamentoReferencia(periodoPrecoQuartoDto.AgrupamentoReferencia)
                        .SetarDataVigenciaInicial(periodoPrecoQuartoDto.DataHoraVigenciaInicial)
                        .SetarDataVigenciaFinal(periodoPrecoQuartoDto.DataHoraVigenciaFinal)
                        .SetarDescricao(periodoPrecoQuartoDto.Descricao)
                        .SetarEstadiaMinima(periodoPrecoQuartoDto.EstadiaMinima)
                        .SetarPrecoPorQuantidadeHospede(periodoPrecoQuartoDto.PrecoPorQuantidadeHospede.MorfarCollection())
                    .Criar();
        }

        public static IEnumerable<PeriodoPrecoQuarto> MorfarCollection(this IEnumerable<PeriodoPrecoQuartoDto> periodoPrecoQuarto, string empresaReferencia)
        {
            // The emptiness test runs on the helper's list, but Select runs lazily over the
            // original sequence. Each period's Morfar therefore executes only when the result is
            // enumerated, and again on every further enumeration, creating new entities each time.
            return
                periodoPrecoQuarto.ToListEmptyWhenNull().Any()
                ? periodoPrecoQuarto.Select(x => x.Morfar(empresaReferencia))
                : Enumerable.Empty<PeriodoPrecoQuarto>();
        }
    }
}
