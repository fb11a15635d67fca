/*
 * Projects SAT devices, with their brand and manufacturing number, to SatDto and back, one at a
 * time or as collections. The collection methods pass their input through ToListEmptyWhenNull and
 * return Enumerable.Empty when nothing is left; otherwise they hand each element to the
 * single-item method. SatDtoNull stands for a missing device in the DTO direction and turns back
 * into null in the other.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class SatProjection
    {
        public static IEnumerable<SatDto> ProjectedAsCollectionDto(this IEnumerable<Sat> sats)
        {
            var listSat = sats.ToListEmptyWhenNull();

            if (listSat.Any())
            {
                // ToList materializes the result, so ProjectedAsDto runs once per element, here
                // and nowhere later.
                var list =
                    listSat
                    .Select(ProjectedAsDto)
                    .ToList();

                return list;
            }

            return Enumerable.Empty<SatDto>();
        }
        
        public static SatDto ProjectedAsDto(this Sat sat)
        {
            if (sat.IsNull())
                return new SatDtoNull();

            return new SatDto
            {
                Marca = sat.Marca,
                NumeroFabricacao = sat.NumeroFabricacao.ToStringEmptyWhenNull()
            };
        }

        public static Sat Morfar(this SatDto satDto)
        {
            if (satDto.Is<SatDtoNull>())
                return null;

            return 
                FluentFactory<SatFactory>.Init()
                    .SetarNumeroFabricacao(satDto.NumeroFabricacao)
                    .SetarMarca(satDto.Marca)
                    .Criar();
        }

        public static IEnumerable<Sat> MorfarCollection(this IEnumerable<SatDto> satsDto)
        {
            var sats =
                satsDto
                .ToListEmptyWhenNull();

            if (sats.Any())
            {
                // Select is deferred: Morfar runs, and the factory builds new Sat objects, each
                // time the returned sequence is enumerated.
                var listSat = satsDto.Select(Morfar);

                return listSat;
            }

            return Enumerable.Empty<Sat>();
        }
    }
}
