/*
 * Maps route entries between domain Percurso and PercursoDto, carrying only the state (UF) through
 * its own projection. A null Percurso becomes an empty PercursoDto, while a null PercursoDto
 * becomes null. The collection versions return an empty sequence when there are no items.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class PercursoProjection
    {
        public static PercursoDto ProjectedAsDto(this Percurso percurso)
        {
            if (!percurso.IsNull())
            {
                return new PercursoDto
                {
                    Uf = percurso.UF.ProjectedAsDto()
                };
            }
            return new PercursoDto();
        }

        public static IEnumerable<PercursoDto> ProjectedAsCollectionDto(this IEnumerable<Percurso> percursos)
        {
            var enumerable = percursos.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                return Enumerable.Empty<PercursoDto>();
            }

            return enumerable.Select(ProjectedAsDto);
        }

        public static Percurso Morfar(this PercursoDto dto)
        {
            if (!dto.IsNull())
                return Percurso.Criar().ComUF(dto.Uf.Morfar());
            return null;
        }

        public static IEnumerable<Percurso> MorfarCollection(this IEnumerable<PercursoDto> dtos)
        {
            var enumerable = dtos.ToListEmptyWhenNull();
            if (!enumerable.Any())
            {
                return Enumerable.Empty<Percurso>();
            }

            // Select is deferred, so every enumeration of the result calls Morfar again and builds
            // new Percurso instances; a null element in dtos yields a null entry.
            return enumerable.Select(Morfar);
        }
    }
}
