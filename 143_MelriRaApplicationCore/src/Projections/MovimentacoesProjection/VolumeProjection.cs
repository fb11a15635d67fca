/*
 * Maps volume entities to DTOs and back, with VolumeDtoNull as the null-object form.
 * ProjectedAsDto turns a null Volume into VolumeDtoNull, and Morfar turns VolumeDtoNull back into
 * null. Rebuilding a Volume goes through VolumeFactory's fluent setters before Criar.
 */
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Collections.Generic;
    using System.Linq;

    public static class VolumeProjection
    {
        public static VolumeDto ProjectedAsDto(this Volume volume)
        {
            if (!volume.IsNull())
            {
                return new VolumeDto
                {
                    Quantidade = volume.Quantidade,
                    Marca = volume.Marca.ToStringEmptyWhenNull(),
                    Especie = volume.Especie.ToStringEmptyWhenNull(),
                    Numeracao = volume.Numeracao.ToStringEmptyWhenNull(),
                    PesoBruto = volume.PesoBruto,
                    PesoLiquido = volume.PesoLiquido,
                };
            }

            // Null input gives VolumeDtoNull, which Morfar later maps back to null.
            return new VolumeDtoNull();
        }

        public static IEnumerable<VolumeDto> ProjectedAsCollectionDto(this IEnumerable<Volume> volumes)
        {
            var objetos = volumes.ToListEmptyWhenNull();
            if (objetos.Any())
            {
                return objetos.Select(ProjectedAsDto);
            }

            // Empty input returns a List<VolumeDtoNull>, which is the collection type that
            // MorfarCollection tests for before returning null.
            return new List<VolumeDtoNull>();
        }

        public static Volume Morfar(this VolumeDto volumeDto)
        {
            if (volumeDto.Is<VolumeDtoNull>())
            {
                return null;
            }

            return FluentFactory<VolumeFactory>.Init()
                .SetarQuantidade(volumeDto.Quantidade)
                .SetarMarca(volumeDto.Marca)
                .SetarEspecie(volumeDto.Especie)
                .SetarNumeracao(volumeDto.Numeracao)
                .SetarPesoBruto(volumeDto.PesoBruto)
                .SetarPesoLiquido(volumeDto.PesoLiquido)
                .Criar();
        }

        public static Volume[] MorfarCollection(this IEnumerable<VolumeDto> volumeDto)
        {
            // The check is on the collection's type, not on its items. A List<VolumeDtoNull>
            // matches, but a List<VolumeDto> holding VolumeDtoNull items does not, and each of
            // those items becomes null in the array.
            if (!volumeDto.Is<IEnumerable<VolumeDtoNull>>())
            {
                // ToArray runs Morfar eagerly for every item, unlike the deferred collection
                // projections.
                return volumeDto.Select(Morfar).ToArray();
            }
            return null;
        }
    }
}
