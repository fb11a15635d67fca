/*
 * Projects CT-e recipient manifestations to DTOs, and builds or refreshes the domain entity from a
 * summarised CT-e document. ProjectedAsDto copies the scalar fields and maps situation, history
 * and available situations through their own projections. It then hands the filled DTO and the
 * source entity to a further ProjectedAsDto overload on the DTO. Morfar starts a
 * ManifestacaoDestinatarioCteFactory, preloads it from an existing manifestation when one is
 * given, lets the summary document overwrite its data, and creates the entity. It adds an initial
 * XML-download history entry when the new entity has none.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatarioCte
{
    public static class ManifestacaoDestinatarioCteProjection
    {
        public static ManifestacaoDestinatarioCteDto ProjectedAsDto(this ManifestacaoDestinatarioCte manifestacaoDestinatario)
        {
            // A null entity returns the Null DTO without calling the second projection step.
            if (manifestacaoDestinatario.IsNull())
                return new ManifestacaoDestinatarioCteDtoNull();

            // The second ProjectedAsDto call receives the original entity, and its result is cast
            // back to ManifestacaoDestinatarioCteDto.
            return (ManifestacaoDestinatarioCteDto)new ManifestacaoDestinatarioCteDto
            {
                Situacao = manifestacaoDestinatario.Situacao.ProjectedAsDto(),
                Cnpj = manifestacaoDestinatario.Cnpj.ToStringEmptyWhenNull(),
                Ie = manifestacaoDestinatario.Ie.ToStringEmptyWhenNull(),
                RazaoSocial = manifestacaoDestinatario.RazaoSocial.ToStringEmptyWhenNull(),
                ChaveAcesso = manifestacaoDestinatario.ChaveAcesso.ToStringEmptyWhenNull(),
                DataEmissao = manifestacaoDestinatario.DataHoraEmissao,
                DataHoraAutorizacao = manifestacaoDestinatario.DataHoraAutorizacao,
                ValorTotal = manifestacaoDestinatario.ValorTotal,
                Historicos = manifestacaoDestinatario.Historicos.ProjectAsCollectionDto(),
                Historico = manifestacaoDestinatario.Historico.ProjectedAsDto(),
                OpcoesSituacao = manifestacaoDestinatario.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                XmlImportado = manifestacaoDestinatario.XmlImportado

            }.ProjectedAsDto(manifestacaoDestinatario);
        }

        public static IEnumerable<ManifestacaoDestinatarioCteDto> ProjectedAsCollectionDto(this IEnumerable<ManifestacaoDestinatarioCte> manifestacoesDestinatario)
        {
            var resultado = manifestacoesDestinatario
                .ToListEmptyWhenNull();

            if (!resultado.Any())
                return Enumerable.Empty<ManifestacaoDestinatarioCteDtoNull>();

            return resultado
                .Select(ProjectedAsDto);
        }

        /// <summary>
        /// empresaReferencia is always set on the factory, while usuario is used only for the
        /// history entry added when the created entity has no history.
        /// </summary>
        public static ManifestacaoDestinatarioCte Morfar(this IResumoDocumentoCteFacade documento, ManifestacaoDestinatarioCte manifestacaoDestinatario, string usuario, string empresaReferencia)
        {
            var documentoFactory = FluentFactory<ManifestacaoDestinatarioCteFactory>.Init()
                .SetarEmpresaReferencia(empresaReferencia);

            // Id, version, active flag and existing history are copied only here, so an update
            // keeps them; without a prior manifestation these setters are skipped.
            if (manifestacaoDestinatario.IsNotNull())
                documentoFactory.SetarId(manifestacaoDestinatario.Id)
                                .SetarVersao(manifestacaoDestinatario.Versao)
                                .SetarAtivo(manifestacaoDestinatario.Ativo)
                                .SetarRazaoSocial(manifestacaoDestinatario.RazaoSocial)
                                .SetarIe(manifestacaoDestinatario.Ie)
                                .SetarValorTotal(manifestacaoDestinatario.ValorTotal)
                                .SetarDataHoraEmissao(manifestacaoDestinatario.DataHoraEmissao)
                                .AdicionarHistoricosManifestacaoDestinatario(manifestacaoDestinatario.Historicos.ToArray());

            documento.ToDo(resumoNFe =>
            {
                documentoFactory.SetarCnpj(documento.Cnpj);
                documentoFactory.SetarChaveAcesso(documento.ChaveAcesso);
                documentoFactory.SetarDataHoraAutorizacao(documento.DataHoraAutorizacao);
                // Razao social, IE, total and emission date are set again from the summary after
                // the copies above, so the summary's values are the last ones given to the
                // factory.
                documentoFactory.SetarRazaoSocial(resumoNFe.Nome);
                documentoFactory.SetarIe(resumoNFe.Ie);
                documentoFactory.SetarValorTotal(resumoNFe.ValorTotal);
                documentoFactory.SetarDataHoraEmissao(resumoNFe.DataHoraEmissao);

                manifestacaoDestinatario = documentoFactory.Criar();

                // When the created entity already has history, such as entries carried over from
                // the existing manifestation, the callback stops without adding an entry.
                if (manifestacaoDestinatario.Historicos.Any())
                    return;

                var situacao = new Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte.DownloadXml();
                // The first entry records the DownloadXml situation with the summary's
                // authorization time, protocol number and CT-e XML file.
                manifestacaoDestinatario?.AdicionarHistorico(situacao, usuario, resumoNFe.DataHoraAutorizacao, situacao.Descricao, resumoNFe.NumeroProtocolo, resumoNFe.ArquivoXmlCTe);
            });

            return manifestacaoDestinatario;
        }
    }
}
