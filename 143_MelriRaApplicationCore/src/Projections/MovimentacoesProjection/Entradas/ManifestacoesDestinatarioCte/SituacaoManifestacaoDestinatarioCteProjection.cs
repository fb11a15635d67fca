/*
 * Converts CT-e recipient manifestation situations to DTOs carrying code, event code and
 * description, and turns a DTO back into a situation by looking up its code in
 * SituacoesManifestacaoDestinatarioCte.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatarioCte
{
    public static class SituacaoManifestacaoDestinatarioCteProjection
    {
        public static SituacaoManifestacaoDestinatarioCteDto ProjectedAsDto(this SituacaoManifestacaoDestinatarioCte situacaoManifestacaoDestinatario)
        {
            // Unlike the other projections here, a null situation yields a plain default DTO
            // rather than a Null-object subtype.
            if (situacaoManifestacaoDestinatario.IsNull())
                return new SituacaoManifestacaoDestinatarioCteDto();

            return new SituacaoManifestacaoDestinatarioCteDto
            {
                Codigo = situacaoManifestacaoDestinatario.Codigo,
                CodigoEvento = situacaoManifestacaoDestinatario.CodigoEvento,
                Descricao = situacaoManifestacaoDestinatario.Descricao
            };
        }

        public static IEnumerable<SituacaoManifestacaoDestinatarioCteDto> ProjectedAsCollectionDto(this IEnumerable<SituacaoManifestacaoDestinatarioCte> situacoes)
        {
            var resultado = situacoes
                .ToListEmptyWhenNull();

            // Empty input returns an empty sequence; otherwise Select projects lazily on each
            // enumeration.
            if (!resultado.Any())
                return Enumerable.Empty<SituacaoManifestacaoDestinatarioCteDto>();

            return resultado.Select(x => x.ProjectedAsDto());
        }

        public static SituacaoManifestacaoDestinatarioCte Morfar(this SituacaoManifestacaoDestinatarioCteDto situacaoManifestacaoDestinatarioDto)
        {
            // Only Codigo is read, so the DTO's event code and description do not affect which
            // situation is returned.
            return SituacoesManifestacaoDestinatarioCte.ObterPorCodigo(situacaoManifestacaoDestinatarioDto.Codigo);
        }
    }
}
