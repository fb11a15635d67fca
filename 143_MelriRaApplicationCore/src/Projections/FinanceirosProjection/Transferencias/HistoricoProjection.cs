/*
 * Turns transfer history entries into HistoricoDto objects, either one at a time or as a sequence,
 * and reuses SituacaoProjection for each entry's status.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Transferencias
{
    public static class HistoricoProjection
    {
        public static HistoricoDto ProjectedAsDto(this Historico historico)
        {
            return historico != null
                ? new HistoricoDto()
                {
                    Situacao = SituacaoProjection.ProjectedAsDto(historico.Situacao)
                    , Observacao = historico.Observacao.ToStringEmptyWhenNull()
                    , NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty
                    , DataHora = historico.DataHora
                }
                : new HistoricoDto();
        }

        public static IEnumerable<HistoricoDto> ProjectedAsCollectionDto(this IEnumerable<Historico> historicos)
        {
            var resultado = historicos.ToListEmptyWhenNull();

            // Select is deferred, so each entry is projected only when the result is enumerated.
            // An empty list yields Enumerable.Empty instead.
            return resultado.Any()
                ? resultado.Select(ProjectedAsDto)
                : Enumerable.Empty<HistoricoDto>();
        }
    }
}
