/*
 * Converts freight accounts between the domain ContaFrete and ContaFreteDto in both directions,
 * one at a time or as a sequence. Going toward the DTO never gives null: a null entity becomes an
 * empty DTO. Going back through Morfar, a null DTO gives null.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class ContaFreteProjection
    {
        public static ContaFreteDto ProjectedAsDto(this ContaFrete contaFrete)
        {
            if (contaFrete.IsNotNull())
                return new ContaFreteDto
                {
                    CodigoResponsavel = contaFrete.CodigoResponsavel.ToStringEmptyWhenNull(),
                    DocumentoResponsavel = contaFrete.DocumentoResponsavel.ToStringEmptyWhenNull()
                };

            return new ContaFreteDto();
        }

        public static IEnumerable<ContaFreteDto> ProjectedAsCollection(this IEnumerable<ContaFrete> contasFrete)
        {
            var collection = contasFrete.ToListEmptyWhenNull();

            // An empty list returns Enumerable.Empty, so a sequence returned from here is never
            // null.
            if (!collection.Any())
                return Enumerable.Empty<ContaFreteDto>();
            
            // Select is deferred, so ProjectedAsDto runs each time the returned sequence is
            // enumerated, not at this call.
            return collection.Select(ProjectedAsDto);
        }

        public static ContaFrete Morfar(this ContaFreteDto contaFrete)
        {
            if (contaFrete.IsNotNull())
                return ContaFrete
                        .Criar()
                        .ComCodigoResponsavel(contaFrete.CodigoResponsavel)
                        .ComDocumentoResponsavel(contaFrete.DocumentoResponsavel);

            // Unlike ProjectedAsDto, a null input here gives null rather than an empty object.
            return null;
        }

        public static IEnumerable<ContaFrete> MorfarCollection(this IEnumerable<ContaFreteDto> dtos)
        {
            var collection = dtos.ToListEmptyWhenNull();

            if (!collection.Any())
                return Enumerable.Empty<ContaFrete>();

            // Also deferred, so each enumeration builds new ContaFrete objects through Criar.
            return collection.Select(Morfar);
        }
    }
}
