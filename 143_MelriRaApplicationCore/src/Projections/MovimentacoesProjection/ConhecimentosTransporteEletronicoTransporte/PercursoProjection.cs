/*
 * Maps Percurso entities to PercursoDto and back; the only value carried is the UF. On the way
 * out, the stored Uf sigla is resolved through UFValueObjectRepository.ObterPorSigla into a UF
 * object, which is then projected to its own DTO. On the way in, only dto.Uf.Sigla is read back.
 * The collection methods wrap the single-item ones after normalizing the input list.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class PercursoProjection
    {
        public static PercursoDto ProjectedAsDto(this Percurso percurso)
        {
            if (!percurso.IsNull())
            {
                return new PercursoDto()
                {
                    Uf = new UFValueObjectRepository()
                    .ObterPorSigla(percurso.Uf)
                    .ProjectedAsDto()
                };
            }

            return new PercursoDto();
        }

        public static IEnumerable<PercursoDto> ProjectedAsCollectionDto(this IEnumerable<Percurso> percursos)
        {
            var percursosList = percursos.ToListEmptyWhenNull();

            if (!percursosList.Any())
                return Enumerable.Empty<PercursoDto>();

            return percursosList.Select(ProjectedAsDto);
        }

        public static Percurso Morfar(this PercursoDto dto)
        {
            if (!dto.IsNull())
            {
                return Percurso
                    .Criar()
                    .ComUf(dto.Uf.Sigla);
            }

            return null;
        }

        public static IEnumerable<Percurso> MorfarCollection(this IEnumerable<PercursoDto> dtos)
        {
            var dtosList = dtos.ToListEmptyWhenNull();

            if (!dtosList.Any())
                return Enumerable.Empty<Percurso>();

            return dtosList.Select(Morfar);
        }
    }
}
