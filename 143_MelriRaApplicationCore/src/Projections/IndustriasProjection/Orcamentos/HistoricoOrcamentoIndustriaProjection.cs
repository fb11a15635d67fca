/*
 * Maps history entries of an industry quote between HistoricoOrcamentoIndustria and
 * HistoricoOrcamentoIndustriaDto, one at a time or as a sequence. Null entities become
 * HistoricoOrcamentoIndustriaDtoNull, and that type morphs back to null. Callers therefore get a
 * null-object DTO instead of null. Situacao is converted in both directions by the projections
 * imported from MovimentacoesProjection.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.Orcamentos
{
    public static class HistoricoOrcamentoIndustriaProjection
    {
        public static HistoricoOrcamentoIndustriaDto ProjectedAsDto(this HistoricoOrcamentoIndustria historicoOrcamentoIndustria)
        {
            if (HelperObject.IsNull(historicoOrcamentoIndustria))
            {
                return new HistoricoOrcamentoIndustriaDtoNull();
            }

            // A null NomeUsuario short-circuits the ?. chain and ?? turns it into string.Empty;
            // otherwise the name is lowercased before PrimeiraLetraMaiuscula is applied.
            return new HistoricoOrcamentoIndustriaDto
            {
                Situacao = historicoOrcamentoIndustria.Situacao.ProjectedAsDto(),
                Observacao = HelperString.ToStringEmptyWhenNull(historicoOrcamentoIndustria.Observacao),
                NomeUsuario = historicoOrcamentoIndustria.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = historicoOrcamentoIndustria.DataHora
            };
        }

        public static IEnumerable<HistoricoOrcamentoIndustriaDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoOrcamentoIndustria> historicos)
        {
            var items = historicos.ToListEmptyWhenNull();

            if (!items.Any())
            {
                // The empty sequence is typed as the null DTO, but covariance still lets it be
                // returned as IEnumerable<HistoricoOrcamentoIndustriaDto>, and it holds no
                // elements either way.
                return Enumerable.Empty<HistoricoOrcamentoIndustriaDtoNull>();
            }

            // Select is deferred, so each entry is projected only when the caller enumerates the
            // result, and again on every further enumeration.
            return items.Select(ProjectedAsDto);
        }

        public static HistoricoOrcamentoIndustria Morfar(this HistoricoOrcamentoIndustriaDto dto)
        {
            if (dto.Is<HistoricoOrcamentoIndustriaDtoNull>())
            {
                return null;
            }

            // Only the user name, note and situation reach the builder; DataHora is not passed on
            // here.
            return HistoricoOrcamentoIndustria.Criar()
                                              .ComNomeUsuario(dto.NomeUsuario)
                                              .ComObservacao(dto.Observacao)
                                              .ComSituacao(dto.Situacao.Morfar())
                                              .Build();
        }
    }
}
