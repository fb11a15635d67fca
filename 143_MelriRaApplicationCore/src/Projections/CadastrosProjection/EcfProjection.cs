/*
 * Projects Ecf records to DTOs, one at a time or as a collection, and rebuilds them from DTOs
 * through EcfFactory. EcfDtoNull marks a missing record and maps back to null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class EcfProjection
    {
        public static IEnumerable<EcfDto> ProjectedAsCollectionDto(this IEnumerable<Ecf> ecfs)
        {
            // The input is turned into a list, empty when null, so that Any and Select both walk
            // the same materialized items.
            var enumerableEcfs = ecfs.ToListEmptyWhenNull();
            if (enumerableEcfs.Any())
            {
                // Each element goes through ProjectedAsDto, so a null item inside the list becomes
                // an EcfDtoNull entry and is not dropped.
                var ecfsDto = enumerableEcfs.Select(ProjectedAsDto).ToList();
                return ecfsDto;
            }
            else
            {
                return Enumerable.Empty<EcfDto>();
            }
        }

        public static EcfDto ProjectedAsDto(this Ecf ecf)
        {
            return ecf.IsNull() ? new EcfDtoNull() : new EcfDto
            {
                Modelo = ecf.Modelo,
                NumeroFabricacao = ecf.NumeroFabricacao.ToStringEmptyWhenNull()
            };
        }

        public static Ecf Morfar(this EcfDto ecfDto)
        {
            return ecfDto.Is<EcfDtoNull>() ? null :
                FluentFactory<EcfFactory>.Init()
                    .SetarNumeroFabricacao(ecfDto.NumeroFabricacao)
                    .SetarModelo(ecfDto.Modelo)
                    .Criar();
        }

        public static IEnumerable<Ecf> MorfarCollection(this IEnumerable<EcfDto> ecfsDto)
        {
            // The list built here is used only for the emptiness test. The Select that is returned
            // runs lazily over the original sequence, builds new Ecf objects on every enumeration,
            // and yields null for each EcfDtoNull.
            if (ecfsDto.ToListEmptyWhenNull().Any())
            {
                return ecfsDto.Select(Morfar);
            }
            else
            {
                return Enumerable.Empty<Ecf>();
            }
        }
    }
}
