/*
 * Maps contractors in both directions between the domain aggregate Contratante and ContratanteDto.
 * Nome, Documento and IsEstrangeiro are copied field by field. The collection methods pass the
 * input through ToListEmptyWhenNull and return an empty sequence when there are no items.
 * Otherwise they map each element lazily with the single-item method.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ContratanteProjection
    {
        public static ContratanteDto ProjectedAsDto(this Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante contratante)
        {
            return new ContratanteDto
            {
                Nome = contratante.Nome.ToStringEmptyWhenNull(),
                Documento = contratante.Documento.ToStringEmptyWhenNull(),
                IsEstrangeiro = contratante.IsEstrangeiro,
            };
        }

        public static IEnumerable<ContratanteDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante> contratantes)
        {
            List<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante> objetos = contratantes.ToListEmptyWhenNull();

            if (!objetos.Any())
                return Enumerable.Empty<ContratanteDto>();

            // The result is a deferred Select over the copied list, so DTOs are built on
            // enumeration and rebuilt each time the result is enumerated again.
            return objetos.Select(obj => obj.ProjectedAsDto());
        }

        public static Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante Morfar(this ContratanteDto dto)
        {
            // The fluent builder from Criar receives Nome, Documento and IsEstrangeiro in that
            // order, each taken from the DTO unchanged.
            return Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante
                .Criar()
                .ComNome(dto.Nome)
                .ComDocumento(dto.Documento)
                .ComIsEstrangeiro(dto.IsEstrangeiro);
        }

        public static IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante> MorfarCollection(this IEnumerable<ContratanteDto> contratantes)
        {
            List<ContratanteDto> objetos = contratantes.ToListEmptyWhenNull();

            if (!objetos.Any())
                return Enumerable.Empty<Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal.Contratante>();

            return objetos.Select(dto => dto.Morfar());
        }
    }
}
