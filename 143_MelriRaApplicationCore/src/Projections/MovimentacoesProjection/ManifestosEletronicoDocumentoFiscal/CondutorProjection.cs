/*
 * Converts between the domain Condutor and CondutorDto in both directions. The collection versions
 * reuse the single-item methods through LINQ Select.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class CondutorProjection
    {
        public static CondutorDto ProjectedAsDto(this Condutor condutor)
        {
            // A null Condutor gives a blank CondutorDto instead of null. Documento and Nome pass
            // through ToStringEmptyWhenNull.
            if (!condutor.IsNull())
                return new CondutorDto
                {
                    Documento = condutor.Documento.ToStringEmptyWhenNull(),
                    Nome = condutor.Nome.ToStringEmptyWhenNull()
                };

            return new CondutorDto();
        }

        public static IEnumerable<CondutorDto> ProjectedAsCollectionDto(this IEnumerable<Condutor> condutores)
        {
            var list = condutores.ToListEmptyWhenNull();
            if (!list.Any())
                return Enumerable.Empty<CondutorDto>();

            // Select is deferred, so the mapping runs again each time the returned sequence is
            // enumerated.
            return list.Select(ProjectedAsDto);
        }

        public static Condutor Morfar(this CondutorDto dto)
        {
            // Only a null DTO gives null. A blank DTO, such as the one made for a null Condutor,
            // still becomes a Condutor.
            if (dto.IsNull())
                return null;

            return Condutor.Criar().ComDocumento(dto.Documento).ComNome(dto.Nome);
        }

        public static IEnumerable<Condutor>
            MorfarCollection(this IEnumerable<CondutorDto> dtos)
        {
            var list = dtos.ToListEmptyWhenNull();
            // Empty input gives an empty sequence, not null, unlike the collection mappers in
            // CondutorMDFeProjection.
            if (!list.Any())
                return Enumerable.Empty<Condutor>();

            return list.Select(Morfar);
        }
    }
}
