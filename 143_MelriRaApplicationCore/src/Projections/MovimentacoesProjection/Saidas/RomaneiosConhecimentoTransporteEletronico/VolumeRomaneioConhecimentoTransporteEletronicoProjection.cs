/*
 * Converts a romaneio's volume entries between domain and DTO form, one at a time or as
 * collections, handing the wrapped Volume to its own ProjectedAsDto and Morfar extensions.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    public static class VolumeRomaneioConhecimentoTransporteEletronicoProjection
    {
        public static VolumeRomaneioConhecimentoTransporteEletronicoDto ProjectedAsDto(this Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.VolumeRomaneioConhecimentoTransporteEletronico volume)
        {
            // A null entry gives a null-object DTO instance rather than null.
            if (!volume.IsNull())
                return new VolumeRomaneioConhecimentoTransporteEletronicoDto { Volume = volume.Volume.ProjectedAsDto() };
            return new VolumeRomaneioConhecimentoTransporteEletronicoDtoNull();
        }

        /// <summary>
        /// Null or empty input gives an empty sequence. Otherwise the projection is deferred until
        /// enumeration and runs again on each enumeration.
        /// </summary>
        public static IEnumerable<VolumeRomaneioConhecimentoTransporteEletronicoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.VolumeRomaneioConhecimentoTransporteEletronico> volumes)
        {
            var listavolumesRomaneioConhecimentoTransporteEletronico = volumes.ToListEmptyWhenNull();
            if (!listavolumesRomaneioConhecimentoTransporteEletronico.Any())
                return Enumerable.Empty<VolumeRomaneioConhecimentoTransporteEletronicoDtoNull>();
            return listavolumesRomaneioConhecimentoTransporteEletronico.Select(ProjectedAsDto);
        }

        public static Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.VolumeRomaneioConhecimentoTransporteEletronico Morfar(this VolumeRomaneioConhecimentoTransporteEletronicoDto dto)
        {
            // The check is by type, so only a null-object DTO instance maps back to null. Any
            // other DTO is rebuilt with Criar, ComVolume and Build from the morphed inner Volume.
            if (!dto.Is<VolumeRomaneioConhecimentoTransporteEletronicoDtoNull>())
                return  MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.VolumeRomaneioConhecimentoTransporteEletronico.Criar()
                    .ComVolume(dto.Volume.Morfar())
                    .Build();

            return null;
        }

        /// <summary>
        /// Null or empty input gives an empty sequence. Otherwise the deferred Select passes each
        /// DTO through Morfar, so null-object DTOs appear as null elements in the result.
        /// </summary>
        public static IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.VolumeRomaneioConhecimentoTransporteEletronico> MorfarCollection(this IEnumerable<VolumeRomaneioConhecimentoTransporteEletronicoDto> dtos)
        {
            var volumesDto = dtos.ToListEmptyWhenNull();
            if (!volumesDto.Any())
                return Enumerable.Empty< Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico.VolumeRomaneioConhecimentoTransporteEletronico>();
            return volumesDto.Select(Morfar);
        }
    }
}
