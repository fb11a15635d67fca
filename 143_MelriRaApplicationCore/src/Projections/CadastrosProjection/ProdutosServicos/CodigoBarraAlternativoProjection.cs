/*
 * Maps alternative barcodes, each a barcode string with a sales conversion factor, between domain
 * entities, standard DTOs and mobile DTOs, one at a time or as sequences. The collection methods
 * turn a null or empty input into an empty sequence. Otherwise they return a lazy Select over the
 * original input, so items are projected only when the result is enumerated, and again on each
 * enumeration.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class CodigoBarraAlternativoProjection
    {
        public static CodigoBarraAlternativoDto ProjectedAsDto(this CodigoBarraAlternativo codigoBarraAlternativo)
        {
            return
                new CodigoBarraAlternativoDto
                {
                    CodigoBarras = codigoBarraAlternativo.CodigoBarras.ToStringEmptyWhenNull(),
                    FatorConversaoVenda = codigoBarraAlternativo.FatorConversaoVenda,
                };
        }

        public static IEnumerable<CodigoBarraAlternativoDto> ProjectedAsCollectionDto(this IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos)
        {
            // The list built here serves only the emptiness test; it also keeps a null input from
            // reaching Select.
            if (!codigosBarrasAlternativos.ToListEmptyWhenNull().Any())
                return Enumerable.Empty<CodigoBarraAlternativoDto>();

            return
                codigosBarrasAlternativos.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Rebuilds the entity through the factory's fluent setters, and Criar ends the chain after
        /// both values are set.
        /// </summary>
        public static CodigoBarraAlternativo Morfar(this CodigoBarraAlternativoDto codigoBarraAlternativoDto)
        {
            return
                FluentFactory<CodigoBarraAlternativoFactory>.Init()
                   .SetarCodigoBarras(codigoBarraAlternativoDto.CodigoBarras)
                   .SetarFatorConversaoVenda(codigoBarraAlternativoDto.FatorConversaoVenda)
                   .Criar();
        }

        public static IEnumerable<CodigoBarraAlternativo> MorfarCollection(this IEnumerable<CodigoBarraAlternativoDto> codigosBarrasAlternativosDto)
        {
            if (codigosBarrasAlternativosDto.ToListEmptyWhenNull().Any())
                return codigosBarrasAlternativosDto.Select(Morfar);

            return Enumerable.Empty<CodigoBarraAlternativo>();
        }

        public static IEnumerable<CodigoBarraAlternativoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos)
        {
            if (!codigosBarrasAlternativos.ToListEmptyWhenNull().Any())
                return Enumerable.Empty<CodigoBarraAlternativoMobileDto>();

            return
                codigosBarrasAlternativos.Select(ProjectedAsMobileDto);
        }

        /// <summary>
        /// Copies the same two fields as ProjectedAsDto into the mobile DTO type, with the same
        /// empty-string rule for a null barcode.
        /// </summary>
        public static CodigoBarraAlternativoMobileDto ProjectedAsMobileDto(this CodigoBarraAlternativo codigoBarraAlternativo)
        {
            return
                new CodigoBarraAlternativoMobileDto
                {
                    CodigoBarras = codigoBarraAlternativo.CodigoBarras.ToStringEmptyWhenNull(),
                    FatorConversaoVenda = codigoBarraAlternativo.FatorConversaoVenda,
                };
        }
    }
}
