/*
 * Maps recipient manifestation situations to DTOs carrying Codigo, CodigoEvento and Descricao, and
 * maps them back by code. A null situation yields a default SituacaoManifestacaoDestinatarioDto
 * rather than a null-object subtype, unlike the history and manifestation projections.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatario
{
    public static class SituacaoManifestacaoDestinatarioProjection
    {
        public static SituacaoManifestacaoDestinatarioDto ProjectedAsDto(this SituacaoManifestacaoDestinatario situacaoManifestacaoDestinatario)
        {
            // The empty DTO returned here keeps default values for Codigo, CodigoEvento and
            // Descricao.
            if (situacaoManifestacaoDestinatario.IsNull())
                return new SituacaoManifestacaoDestinatarioDto();

            return new SituacaoManifestacaoDestinatarioDto
            {
                Codigo = situacaoManifestacaoDestinatario.Codigo,
                CodigoEvento = situacaoManifestacaoDestinatario.CodigoEvento,
                Descricao = situacaoManifestacaoDestinatario.Descricao
            };
        }

        public static IEnumerable<SituacaoManifestacaoDestinatarioDto> ProjectedAsCollectionDto(this IEnumerable<SituacaoManifestacaoDestinatario> situacoes)
        {
            var list = situacoes.ToListEmptyWhenNull();
            // An empty input returns Enumerable.Empty; otherwise each element is projected lazily.
            if (!list.Any())
                return Enumerable.Empty<SituacaoManifestacaoDestinatarioDto>();

            return list.Select(x =>
            {
                return ProjectedAsDto(x);
            });
        }

        public static SituacaoManifestacaoDestinatario Morfar(this SituacaoManifestacaoDestinatarioDto situacaoManifestacaoDestinatarioDto)
        {
            // Only Codigo is read. The returned instance comes from the
            // SituacoesManifestacaoDestinatario catalog, so any Descricao or CodigoEvento changed
            // on the DTO is discarded.
            return SituacoesManifestacaoDestinatario.ObterPorCodigo(situacaoManifestacaoDestinatarioDto.Codigo);
        }
    }
}
