/*
 * Converts recipient manifestation history entries between domain objects and DTOs. The forward
 * path maps one entry, or each entry of a sequence. It substitutes a
 * HistoricoManifestacaoDestinatarioDtoNull where no entry exists. Morfar reverses this through
 * HistoricoManifestacaoDestinatarioFactory and turns that null-object DTO back into null, so a
 * missing entry survives a round trip as null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatario
{
    public static class HistoricoManifestacaoDestinatarioProjection
    {
        public static HistoricoManifestacaoDestinatarioDto ProjectedAsDto(this HistoricoManifestacaoDestinatario historico)
        {
            // A null entry becomes the null-object DTO, not null. Each string field goes through
            // ToStringEmptyWhenNull, and Situacao is mapped by the situation projection, which
            // returns a plain empty DTO for a null situation.
            return historico.IsNotNull()
                ? new HistoricoManifestacaoDestinatarioDto {
                    Situacao = historico.Situacao.ProjectedAsDto(),
                    Usuario = historico.Usuario.ToStringEmptyWhenNull(),
                    DataHora = historico.DataHora,
                    NumeroProtocolo = historico.NumeroProtocolo.ToStringEmptyWhenNull(),
                    Observacao = historico.Observacao.ToStringEmptyWhenNull(),
                    ArquivoXmlNFe = historico.ArquivoXmlNFe.ToStringEmptyWhenNull()
                } as HistoricoManifestacaoDestinatarioDto
                : new HistoricoManifestacaoDestinatarioDtoNull();
        }

        public static IEnumerable<HistoricoManifestacaoDestinatarioDto> ProjectAsCollectionDto(this IEnumerable<HistoricoManifestacaoDestinatario> historicos)
        {
            // An empty input returns an empty list typed as the null-object DTO. A non-empty one
            // returns a lazy Select, so the projection runs again each time the result is
            // enumerated.
            var list = historicos.ToListEmptyWhenNull();
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : new List<HistoricoManifestacaoDestinatarioDtoNull>() as IEnumerable<HistoricoManifestacaoDestinatarioDto>;
        }

        public static HistoricoManifestacaoDestinatario Morfar(this HistoricoManifestacaoDestinatarioDto historico)
        {
            // The null-object DTO produced by ProjectedAsDto maps back to null rather than to an
            // entity.
            if (historico.Is<HistoricoManifestacaoDestinatarioDtoNull>())
                return null;

            // The situation is rebuilt only from its Codigo through
            // SituacoesManifestacaoDestinatario.ObterPorCodigo, so the DTO's Descricao and
            // CodigoEvento play no part here.
            return Infrastructure.Crosscutting.FluentFactory<HistoricoManifestacaoDestinatarioFactory>.Init()
                .SetarSituacaoManifestacaoDestinatario(SituacoesManifestacaoDestinatario.ObterPorCodigo(historico.Situacao.Codigo))
                .SetarUsuario(historico.Usuario)
                .SetarDataHora(historico.DataHora)
                .SetarObservacao(historico.Observacao)
                .SetarNumeroProtocolo(historico.NumeroProtocolo)
                .SetarArquivoXmlNFe(historico.ArquivoXmlNFe)
                .Criar();
        }
    }
}
