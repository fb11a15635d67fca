/*
 * CT-e counterpart of the NF-e history projection, with the same shape. One entry or a sequence
 * maps to DTOs, with HistoricoManifestacaoDestinatarioCteDtoNull standing for a missing entry.
 * Morfar rebuilds entities through HistoricoManifestacaoDestinatarioCteFactory and returns null
 * for the null-object DTO. The XML kept on the entity as ArquivoXmlNFe is exposed on the DTO as
 * ArquivoXmlCTe and written back through SetarArquivoXmlNFe.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatarioCte
{
    public static class HistoricoManifestacaoDestinatarioCteProjection
    {
        public static HistoricoManifestacaoDestinatarioCteDto ProjectedAsDto(this HistoricoManifestacaoDestinatarioCte historico)
        {
            // A null entry becomes the null-object DTO. String fields pass through
            // ToStringEmptyWhenNull, and Situacao is projected by the ProjectedAsDto extension
            // matching its type.
            return historico.IsNotNull()
                ? new HistoricoManifestacaoDestinatarioCteDto
                {
                    Situacao = historico.Situacao.ProjectedAsDto(),
                    Usuario = historico.Usuario.ToStringEmptyWhenNull(),
                    DataHora = historico.DataHora,
                    NumeroProtocolo = historico.NumeroProtocolo.ToStringEmptyWhenNull(),
                    Observacao = historico.Observacao.ToStringEmptyWhenNull(),
                    ArquivoXmlCTe = historico.ArquivoXmlNFe.ToStringEmptyWhenNull()
                } as HistoricoManifestacaoDestinatarioCteDto
                : new HistoricoManifestacaoDestinatarioCteDtoNull();
        }

        public static IEnumerable<HistoricoManifestacaoDestinatarioCteDto> ProjectAsCollectionDto(this IEnumerable<HistoricoManifestacaoDestinatarioCte> historicos)
        {
            var list = historicos.ToListEmptyWhenNull();
            // An empty input gives an empty list typed as the CT-e null-object DTO. Otherwise
            // projection is lazy and repeats on every enumeration.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : new List<HistoricoManifestacaoDestinatarioCteDtoNull>() as IEnumerable<HistoricoManifestacaoDestinatarioCteDto>;
        }

        public static HistoricoManifestacaoDestinatarioCte Morfar(this HistoricoManifestacaoDestinatarioCteDto historico)
        {
            // The null-object DTO maps back to null instead of to an entity.
            if (historico.Is<HistoricoManifestacaoDestinatarioCteDtoNull>())
                return null;

            // The situation is looked up by Codigo in the CT-e catalog
            // SituacoesManifestacaoDestinatarioCte, not the NF-e one, so codes are resolved
            // against CT-e situations only.
            return Infrastructure.Crosscutting.FluentFactory<HistoricoManifestacaoDestinatarioCteFactory>.Init()
                .SetarSituacaoManifestacaoDestinatario(SituacoesManifestacaoDestinatarioCte.ObterPorCodigo(historico.Situacao.Codigo))
                .SetarUsuario(historico.Usuario)
                .SetarDataHora(historico.DataHora)
                .SetarObservacao(historico.Observacao)
                .SetarNumeroProtocolo(historico.NumeroProtocolo)
                .SetarArquivoXmlNFe(historico.ArquivoXmlCTe)
                .Criar();
        }
    }
}
