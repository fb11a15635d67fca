/*
 * Converts HistoricoRomaneioCarga entries to DTOs and back. ProjectedAsDto copies the fields,
 * normalizes the casing of the user name and turns null text into empty strings. A null entry
 * becomes a HistoricoRomaneioCargaDtoNull instead of null. ProjectedAsCollectionDto applies
 * ProjectedAsDto to each element. Morfar goes the other way through the domain builder.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosCarga
{
    public static class HistoricoRomaneioCargaProjection
    {
        public static HistoricoRomaneioCargaDto ProjectedAsDto(this HistoricoRomaneioCarga historico)
        {
            if (!historico.IsNull())
            {
                // The user name is lowercased and then passed to PrimeiraLetraMaiuscula; a null
                // name short-circuits the chain and the ?? fallback gives string.Empty.
                var dto = new HistoricoRomaneioCargaDto
                {
                    DataHora = historico.Data,
                    Situacao = historico.Situacao.ProjectedAsDto(),
                    NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                    Observacao = historico.Observacao.ToStringEmptyWhenNull()
                };
                return dto;
            }
            // A null entry yields the null-object DTO, so this method never returns null.
            return new HistoricoRomaneioCargaDtoNull();
        }

        public static IEnumerable<HistoricoRomaneioCargaDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoRomaneioCarga> historicos)
        {
            var items = historicos;
            // The empty result is typed as the null-object DTO, which still fits the declared
            // IEnumerable<HistoricoRomaneioCargaDto> through covariance.
            if (!items.Any()) return Enumerable.Empty<HistoricoRomaneioCargaDtoNull>();
            // The projection is lazy: elements are converted only when the result is enumerated.
            return items.Select(ProjectedAsDto);
        }

        public static HistoricoRomaneioCarga Morfar(this HistoricoRomaneioCargaDto dto, string nomeUsuario)
        {
            // The user name comes from the nomeUsuario argument, not from dto. The situation is
            // converted through its own Morfar.
            if (!dto.Is<HistoricoRomaneioCargaDtoNull>())
            {
                var crosscutting = HistoricoRomaneioCarga.Criar()
                    .ComSituacao(dto.Situacao.Morfar())
                    .ComNomeUsuario(nomeUsuario)
                    .ComObservacao(dto.Observacao)
                    .ComData(dto.DataHora);

                var historico = crosscutting.Build();
                return historico;
            }
            // A null-object DTO maps to null, not to an empty entity.
            return null;
        }
    }
}
