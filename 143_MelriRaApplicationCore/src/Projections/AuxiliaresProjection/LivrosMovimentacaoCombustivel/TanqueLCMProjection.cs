/*
 * Maps TanqueLmc tank entries to TanqueLmcDto and back. The DTO projection returns a blank DTO for
 * a null tank and sorts collections by Numero. The reverse direction rebuilds each tank from its
 * reference and its start and end volumes only. An input collection with no items gives
 * Enumerable.Empty in both directions.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using System.Collections.Generic;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel
{
    public static class TanqueLcmProjection
    {
        public static TanqueLmcDto ProjectedAsDto(this TanqueLmc tanque)
        {
            if (tanque.IsNull())
            {
                return new TanqueLmcDto();
            }

            return new TanqueLmcDto
            {
                VolumeInicial = tanque.VolumeInicial,
                Descricao = tanque.Descricao.ToStringEmptyWhenNull(),
                TanqueReferencia = tanque.TanqueReferencia.ToStringEmptyWhenDefault(),
                VolumeFinal = tanque.VolumeFinal,
                Numero = tanque.Numero,
                VolumesRecebidos = tanque.VolumesRecebidos.ProjectedAsCollectionDto(),

            };
        }

        public static IEnumerable<TanqueLmcDto> ProjectedAsCollectionDto(this IEnumerable<TanqueLmc> tanques)
        {
            // Sorting and mapping are deferred, so the result is rebuilt from the listed items
            // each time it is enumerated.
            var tanquesOrdenadosPorNumero = tanques.ToListEmptyWhenNull().OrderBy(a => a.Numero);
            if (!tanquesOrdenadosPorNumero.Any())
            {
                return Enumerable.Empty<TanqueLmcDto>();
            }

            return tanquesOrdenadosPorNumero.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Descricao, Numero and VolumesRecebidos in the DTO are not passed to the constructor.
        /// </summary>
        public static TanqueLmc Morfar(this TanqueLmcDto tanqueDto)
        {
            return new TanqueLmc(tanqueDto.TanqueReferencia, tanqueDto.VolumeInicial, tanqueDto.VolumeFinal);
        }

        public static IEnumerable<TanqueLmc> MorfarCollection(this IEnumerable<TanqueLmcDto> tanquesDto)
        {
            var itensTanquesDto = tanquesDto.ToListEmptyWhenNull();
            if (!itensTanquesDto.Any())
            {
                return Enumerable.Empty<TanqueLmc>();
            }

            return itensTanquesDto.Select(Morfar);
        }
    }
}
