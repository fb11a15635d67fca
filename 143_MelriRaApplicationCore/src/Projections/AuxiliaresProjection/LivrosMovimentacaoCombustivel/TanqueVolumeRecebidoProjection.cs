/*
 * Copies Volume and NumeroNota from each VolumeRecebido into a new VolumeRecebidoDto, either for
 * one item or for a sequence.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel
{
    public static class TanqueVolumeRecebidoProjection
    {
        /// <summary>
        /// volume is read directly, so each item must be non-null; the collection method guards
        /// only against a missing sequence, not against null elements.
        /// </summary>
        public static VolumeRecebidoDto ProjectedAsDto(this VolumeRecebido volume)
        {
            var volumeRecebidoDto = new VolumeRecebidoDto()
            {
               Volume = volume.Volume,
               NumeroNota = volume.NumeroNota
            };
            return volumeRecebidoDto;
        }

        public static IEnumerable<VolumeRecebidoDto> ProjectedAsCollectionDto(this IEnumerable<VolumeRecebido> volume)
        {
            var volumes = volume.ToListEmptyWhenNull();
            // An empty or missing sequence returns Enumerable.Empty; otherwise Select maps lazily
            // over the materialized list.
            if (!volumes.Any()) return Enumerable.Empty<VolumeRecebidoDto>();

            return volumes.Select(ProjectedAsDto);
        }
    }
}
