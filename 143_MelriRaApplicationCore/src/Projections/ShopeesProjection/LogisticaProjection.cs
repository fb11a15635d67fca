/*
 * Maps Shopee shipping options (Logistica) between the domain entity and LogisticaDto, singly or
 * as collections. Each direction copies the same seven fields. The collection methods materialise
 * the source once and return an empty sequence when it is null or empty, otherwise a lazily mapped
 * one.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class LogisticaProjection
    {
        public static LogisticaDto ProjectedAsDto(this Logistica logistica)
        {
            // Plain field-by-field copy with no null handling, so the caller must pass a non-null
            // Logistica; nothing is defaulted or converted.
            return new LogisticaDto
            {
                Nome = logistica.Nome,
                IdTamanho = logistica.IdTamanho,
                TaxaEnvio = logistica.TaxaEnvio,
                Ativo = logistica.Ativo,
                Selecionada = logistica.Selecionada,
                IdTransportadora = logistica.IdTransportadora,
                FreteGratis = logistica.FreteGratis
            };
        }

        public static IEnumerable<LogisticaDto> ProjectedAsCollectionDto(this IEnumerable<Logistica> transportadoras)
        {
            var lista = transportadoras.ToListEmptyWhenNull();

            // The mapping runs only when the result is enumerated, once per enumeration.
            return !lista.Any()
                ? Enumerable.Empty<LogisticaDto>()
                : lista.Select(ProjectedAsDto);
        }

        public static Logistica Morfar(this LogisticaDto dto)
        {
            // Every field read by ProjectedAsDto is written back here, so a round trip keeps all
            // seven values; a field added to one side also has to be added to the other.
            return Logistica.Criar()
                            .ComNome(dto.Nome)
                            .ComIdTamanho(dto.IdTamanho)
                            .ComTaxaEnvio(dto.TaxaEnvio)
                            .ComAtivo(dto.Ativo)
                            .ComIdTransportadora(dto.IdTransportadora)
                            .ComFretegratis(dto.FreteGratis)
                            .ComSelecionada(dto.Selecionada);
        }

        public static IEnumerable<Logistica> MorfarCollection(this IEnumerable<LogisticaDto> dtos)
        {
            var lista = dtos.ToListEmptyWhenNull();

            // Same rule as ProjectedAsCollectionDto: an empty or null input gives Enumerable.Empty
            // rather than null.
            return !lista.Any()
                 ? Enumerable.Empty<Logistica>()
                 : lista.Select(Morfar);
        }
    }
}
