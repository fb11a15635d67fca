/*
 * Converts load-manifest volumes between VolumeRomaneioCarga and VolumeRomaneioCargaDto, using the
 * VolumeRomaneioCargaDtoNull marker for a missing value. The nested Volume is handed to its own
 * ProjectedAsDto and Morfar methods, and the collection methods return lazy projections over a
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosCarga
{
    public static class VolumeRomaneioCargaProjection
    {
        public static VolumeRomaneioCargaDto ProjectedAsDto(this VolumeRomaneioCarga volume)
        {
            // The true branch handles a non-null volume. The explicit cast of the marker lets both
            // branches of the conditional share the type VolumeRomaneioCargaDto.
            return !volume.IsNull()
                ? new VolumeRomaneioCargaDto()
                {
                    MovimentacaoReferencia = volume.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                    Volume = volume.Volume.ProjectedAsDto()
                }
                : (VolumeRomaneioCargaDto)new VolumeRomaneioCargaDtoNull();
        }

        public static IEnumerable<VolumeRomaneioCargaDto> ProjectedAsCollectionDto(
            this IEnumerable<VolumeRomaneioCarga> volumes)
        {
            var itens = volumes.ToListEmptyWhenNull();
            if (!itens.Any()) return Enumerable.Empty<VolumeRomaneioCargaDto>();

            return itens.Select(ProjectedAsDto);
        }

        public static VolumeRomaneioCarga Morfar(this VolumeRomaneioCargaDto dto)
        {
            return dto.Is<VolumeRomaneioCargaDtoNull>()
                ? null
                : VolumeRomaneioCarga.Criar()
                    .ComMovimentacaoReferencia(dto.MovimentacaoReferencia)
                    .ComVolume(dto.Volume.Morfar())
                    .Build();
        }

        public static IEnumerable<VolumeRomaneioCarga> MorfarCollection(this IEnumerable<VolumeRomaneioCargaDto> dtos)
        {
            var itens = dtos.ToListEmptyWhenNull();
            // Morfar runs lazily, once per element on each enumeration of the returned sequence.
            return itens.Any() ? itens.Select(Morfar) : Enumerable.Empty<VolumeRomaneioCarga>();
        }
    }
}
