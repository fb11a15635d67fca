/*
 * Projects per-tank volume readings (TanqueVolume) to TanqueVolumeDto, taking description and
 * number from the matching Tanque, and rebuilds TanqueVolume from DTOs through its builder. The
 * paired collection projection matches readings to tanks by Id. It then appends a DTO without
 * volumes for each tank that has no reading.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.LivrosMovimentacaoCombustivel
{
    public static class TanqueVolumeProjection
    {
        /// <summary>
        /// tanque must not be null, because Descricao and Numero are read from it.
        /// </summary>
        public static TanqueVolumeDto ProjectedAsDto(this TanqueVolume tanqueVolume, Tanque tanque)
        {
            return new TanqueVolumeDto
            {
                TanqueReferencia = tanqueVolume.TanqueReferencia.ToStringEmptyWhenDefault(),
                Volume = tanqueVolume.Volume,
                VolumeFinal = tanqueVolume.VolumeFinal,
                Descricao = tanque.Descricao.ToStringEmptyWhenNull(),
                Numero = tanque.Numero
            };
        }

        public static IEnumerable<TanqueVolumeDto> ProjectedAsCollectionDto(this IEnumerable<TanqueVolume> tanquesVolume,
                                                                            IEnumerable<Tanque> tanques)
        {
            var tanquesVolumeWithList = tanquesVolume.ToListEmptyWhenNull();

            // When there are no readings the result is empty even if tanques has items, so tanks
            // without readings are listed only alongside at least one reading.
            if (tanquesVolumeWithList.Any())
            {

                // Each reading is matched to the first tank whose Id equals its TanqueReferencia.
                // Every reference therefore needs a matching tank.
                var tanquesVolumeprojetados =
                    tanquesVolumeWithList.Select(
                        x => x.ProjectedAsDto(tanques.FirstOrDefault(t => t.Id == x.TanqueReferencia)));

                // Ids that no reading refers to. For example, with tanks A, B and C and readings
                // for A and C, only B remains and is added after A and C.
                var idsTanques = tanques.Select(x => x.Id).Except(tanquesVolumeWithList.Select(x => x.TanqueReferencia));

                // The call with no argument resolves to the overload on IEnumerable<Tanque>. Union
                // drops DTOs that are equal by TanqueVolumeDto's equality, and the whole chain
                // stays deferred.
                return tanquesVolumeprojetados.Union(tanques.Where(x => idsTanques.Any(y => y == x.Id)).ProjectedAsCollectionDto());

            }

            return Enumerable.Empty<TanqueVolumeDto>();
        }

        /// <summary>
        /// Volume and VolumeFinal stay at their default values.
        /// </summary>
        public static TanqueVolumeDto ProjectedAsDto(this Tanque tanque)
        {
            return new TanqueVolumeDto
            {
                TanqueReferencia = tanque.Id.ToStringEmptyWhenDefault(),
                Descricao = tanque.Descricao.ToStringEmptyWhenNull(),
                Numero = tanque.Numero
            };
        }

        public static IEnumerable<TanqueVolumeDto> ProjectedAsCollectionDto(this IEnumerable<Tanque> tanques)
        {
            var tanquesWithList = tanques.ToListEmptyWhenNull();

            if (!tanquesWithList.Any())
            {
                return Enumerable.Empty<TanqueVolumeDto>();
            }

            return tanquesWithList.Select(ProjectedAsDto);
        }

        public static IEnumerable<TanqueVolume> MorfarCollection(this IEnumerable<TanqueVolumeDto> tanquesVolumesDto)
        {
            var itensTanquesVolumesDto = tanquesVolumesDto.ToListEmptyWhenNull();

            if (!itensTanquesVolumesDto.Any())
            {
                return Enumerable.Empty<TanqueVolume>();
            }

            return itensTanquesVolumesDto.Select(Morfar);
        }

        /// <summary>
        /// Descricao and Numero in the DTO are not carried into the builder.
        /// </summary>
        public static TanqueVolume Morfar(this TanqueVolumeDto tanqueVolumeDto)
        {
            return TanqueVolume.Criar()
                                .ComTanqueReferencia(tanqueVolumeDto.TanqueReferencia)
                                .ComVolume(tanqueVolumeDto.Volume)
                                .ComVolumeFinal(tanqueVolumeDto.VolumeFinal)
                                .Build();
        }
    }
}
