/*
 * Maps remittance/return file purpose values to dtos, giving a null-object dto for a missing value
 * and an empty list for an empty input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class FinalidadeArquivoRemessaRetornoProjection
    {
        public static FinalidadeArquivoRemessaRetornoDto ProjectedAsDto(this FinalidadeArquivoRemessaRetorno finalidadeArquivoRemessaRetorno)
        {
            // Codigo is copied unchanged, while Descricao is converted with ToStringEmptyWhenNull
            // so a null description does not reach the dto.
            if (!finalidadeArquivoRemessaRetorno.IsNull())
                return new FinalidadeArquivoRemessaRetornoDto
                {
                    Codigo = finalidadeArquivoRemessaRetorno.Codigo,
                    Descricao = finalidadeArquivoRemessaRetorno.Descricao.ToStringEmptyWhenNull()
                };
            // A null input yields FinalidadeArquivoRemessaRetornoDtoNull, so callers receive an
            // object and not null.
            return new FinalidadeArquivoRemessaRetornoDtoNull();
        }

        public static IEnumerable<FinalidadeArquivoRemessaRetornoDto> ProjectedAsCollectionDto(this IEnumerable<FinalidadeArquivoRemessaRetorno> finalidades)
        {
            var finalidadesList = finalidades.ToListEmptyWhenNull();

            // Empty input returns an empty typed list; non-empty input returns a deferred Select
            // that re-projects on every enumeration.
            return finalidadesList.Any() ? finalidadesList.Select(ProjectedAsDto) : new List<FinalidadeArquivoRemessaRetornoDtoNull>();
        }        
    }
}
