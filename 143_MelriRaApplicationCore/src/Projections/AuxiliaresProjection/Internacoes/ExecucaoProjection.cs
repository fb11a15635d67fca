/*
 * Converts between the Execucao domain object and ExecucaoDto in both directions, for single items
 * and for sequences. Domain-to-DTO mapping falls back to ExecucaoDtoNull instances, and
 * DTO-to-domain mapping goes through the ExecucaoFactory fluent builder, returning null for an
 * ExecucaoDtoNull. Realizado, QuandoNecessario and both timestamps are copied as they are, while
 * the text fields Controle and ResumoProcedimento go through the empty-string helper. The
 * collection methods reuse the single-item methods through Select.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes
{
    public static class ExecucaoProjection
    {
        /// <summary>
        /// A missing Execucao yields an ExecucaoDtoNull, so the caller always gets a DTO instance
        /// from this method.
        /// </summary>
        public static ExecucaoDto ProjectedAsDto(this Execucao execucao)
        {
            if (execucao.IsNull()) return new ExecucaoDtoNull();
            if (!execucao.IsNull())
            {
                return new ExecucaoDto
                {
                    Controle = execucao.Controle.ToStringEmptyWhenNull(),
                    DataHora = execucao.DataHora,
                    ResumoProcedimento = execucao.ResumoProcedimento.ToStringEmptyWhenNull(),
                    Realizado = execucao.Realizado,
                    QuandoNecessario = execucao.QuandoNecessario,
                    DataHoraExecucao = execucao.DataHoraExecucao,
                };
            }
            return new ExecucaoDtoNull();
        }

        public static Execucao Morfar(this ExecucaoDto execucaoDto)
        {
            // The builder receives the same six fields that ProjectedAsDto fills, in the same
            // order, so a DTO produced here maps back to an equivalent Execucao; Criar ends the
            // chain.
            if (!execucaoDto.Is<ExecucaoDtoNull>())
            {
                return FluentFactory<ExecucaoFactory>.Init()
                                       .SetarControle(execucaoDto.Controle)
                                       .SetarDataHora(execucaoDto.DataHora)
                                       .SetarResumoProcedimento(execucaoDto.ResumoProcedimento)
                                       .SetarRealizado(execucaoDto.Realizado)
                                       .SetarQuandoNecessario(execucaoDto.QuandoNecessario)
                                       .SetarDataHoraExecucao(execucaoDto.DataHoraExecucao)
                                       .Criar();
            }
            return null;
        }

        public static IEnumerable<Execucao> MorfarCollection(this IEnumerable<ExecucaoDto> execucoesDto)
        {
            // The list only checks for elements; Select then runs lazily over execucoesDto itself,
            // so Morfar runs per element only when the result is enumerated.
            return execucoesDto.ToListEmptyWhenNull().Any() ?
                execucoesDto.Select(Morfar) :
                Enumerable.Empty<Execucao>();
        }

        public static IEnumerable<ExecucaoDto> ProjectedAsCollectionDto(this IEnumerable<Execucao> execucoes)
        {
            var exes = execucoes.ToListEmptyWhenNull();
            // An empty or missing input yields an empty List<ExecucaoDtoNull>, which is typed as
            // IEnumerable<ExecucaoDto> through covariance.
            return exes.Any() ?
                exes.Select(ProjectedAsDto) :
                new List<ExecucaoDtoNull>();
        }
    }
}
