/*
 * Maps recipient manifestation entities to screen DTOs and report DTOs, and builds entities from a
 * summarized fiscal document facade. The screen DTO nests the history and situation projections
 * from the sibling classes. Morfar merges the stored fields of an existing entity with values read
 * from the facade through ManifestacaoDestinatarioFactory. When the resulting entity has no
 * history, Morfar seeds it with one AutorizadoUso entry. The report projection flattens the
 * situation to its description text.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatario
{
    public static class ManifestacaoDestinatarioProjection
    {
        public static ManifestacaoDestinatarioDto ProjectedAsDto(this ManifestacaoDestinatario manifestacaoDestinatario)
        {
            // A null entity yields ManifestacaoDestinatarioDtoNull instead of null.
            if (manifestacaoDestinatario.IsNull())
                return new ManifestacaoDestinatarioDtoNull();

            // The filled DTO and the entity are passed together to a further ProjectedAsDto
            // extension on the DTO, and its result is cast back to ManifestacaoDestinatarioDto.
            // Note that the entity's DataHoraEmissao lands in DataEmissao.
            return (ManifestacaoDestinatarioDto)new ManifestacaoDestinatarioDto
            {
                Situacao = manifestacaoDestinatario.Situacao.ProjectedAsDto(),
                Cnpj = manifestacaoDestinatario.Cnpj.ToStringEmptyWhenNull(),
                Cpf = manifestacaoDestinatario.Cpf.ToStringEmptyWhenNull(),
                Ie = manifestacaoDestinatario.Ie.ToStringEmptyWhenNull(),
                RazaoSocial = manifestacaoDestinatario.RazaoSocial.ToStringEmptyWhenNull(),
                ChaveAcesso = manifestacaoDestinatario.ChaveAcesso.ToStringEmptyWhenNull(),
                DataEmissao = manifestacaoDestinatario.DataHoraEmissao,
                DataHoraAutorizacao = manifestacaoDestinatario.DataHoraAutorizacao,
                ValorTotal = manifestacaoDestinatario.ValorTotal,
                Historicos = manifestacaoDestinatario.Historicos.ProjectAsCollectionDto(),
                Historico = manifestacaoDestinatario.Historico.ProjectedAsDto(),
                OpcoesSituacao = manifestacaoDestinatario.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                XmlImportado = manifestacaoDestinatario.XmlImportado,
                TipoOperacao = manifestacaoDestinatario.TipoOperacao
            }.ProjectedAsDto(manifestacaoDestinatario);
        }

        public static IEnumerable<ManifestacaoDestinatarioDto> ProjectedAsCollectionDto(this IEnumerable<ManifestacaoDestinatario> manifestacoesDestinatario)
        {
            var list = manifestacoesDestinatario.ToListEmptyWhenNull();
            // An empty input gives Enumerable.Empty of the null-object type, which converts
            // covariantly to the base DTO sequence.
            if (!list.Any())
                return Enumerable.Empty<ManifestacaoDestinatarioDtoNull>();

            return list.Select(ProjectedAsDto);
        }

        public static ManifestacaoDestinatario Morfar(this IResumoDocumentoFacade documento, ManifestacaoDestinatario manifestacaoDestinatario, string usuario, string empresaReferencia)
        {
            // EmpresaReferencia is set on every path, before anything else.
            var documentoFactory = Infrastructure.Crosscutting.FluentFactory<ManifestacaoDestinatarioFactory>
                .Init()
                .SetarEmpresaReferencia(empresaReferencia);

            // With an existing entity, its Id, Versao, Ativo and histories are carried into the
            // factory so the new entity keeps them. RazaoSocial, Ie, ValorTotal and
            // DataHoraEmissao are set here too, but the callback below overwrites them with the
            // facade's values.
            if (manifestacaoDestinatario.IsNotNull())
                documentoFactory.SetarId(manifestacaoDestinatario.Id)
                    .SetarVersao(manifestacaoDestinatario.Versao)
                    .SetarAtivo(manifestacaoDestinatario.Ativo)
                    .SetarRazaoSocial(manifestacaoDestinatario.RazaoSocial)
                    .SetarIe(manifestacaoDestinatario.Ie)
                    .SetarValorTotal(manifestacaoDestinatario.ValorTotal)
                    .SetarDataHoraEmissao(manifestacaoDestinatario.DataHoraEmissao)
                    .AdicionarHistoricosManifestacaoDestinatario(manifestacaoDestinatario.Historicos.ToArray());

            documento.ToDo<IResumoDocumentoFacade>(resumoNFe =>
            {
                documentoFactory.SetarCnpj(documento.Cnpj);
                documentoFactory.SetarCpf(documento.Cpf);
                documentoFactory.SetarChaveAcesso(documento.ChaveAcesso);
                documentoFactory.SetarDataHoraAutorizacao(documento.DataHoraAutorizacao);
                documentoFactory.SetarRazaoSocial(resumoNFe.Nome);
                documentoFactory.SetarIe(resumoNFe.Ie);
                documentoFactory.SetarValorTotal(resumoNFe.ValorTotal);
                documentoFactory.SetarDataHoraEmissao(resumoNFe.DataHoraEmissao);
                documentoFactory.SetarTipoOperacao(resumoNFe.TipoOperacao);

                // The prior situation must be captured before the reassignment below replaces the
                // variable. With no existing entity it defaults to AutorizadoUso.
                var historicoSituacao = manifestacaoDestinatario?.Situacao ?? new Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.AutorizadoUso();

                manifestacaoDestinatario = documentoFactory.Criar();

                // Carried-over histories mean the entity was already tracked, so only its previous
                // situation is restored and no new entry is added.
                if (manifestacaoDestinatario.Historicos.Any())
                {
                    manifestacaoDestinatario.SetarSituacao(historicoSituacao);
                    return;
                }

                // With no history at all, one AutorizadoUso entry is added. It records the user,
                // the authorization time, the situation's Descricao as observation and the
                // protocol number.
                var situacaoEvento = new Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario.AutorizadoUso();

                manifestacaoDestinatario?.AdicionarHistorico(situacaoEvento, usuario, resumoNFe.DataHoraAutorizacao, situacaoEvento.Descricao, resumoNFe.NumeroProtocolo);

            });
            // The lambda assigns to this captured variable, so the entity built inside the
            // callback is what gets returned.
            return manifestacaoDestinatario;
        }

        public static IEnumerable<ManifestacaoDestinatarioRelatorioDto> ProjectedAsCollectionManifestacaoDestinatarioRelatorioDto(this IEnumerable<ManifestacaoDestinatario> manifestacoesDestinatario)
        {
            // Unlike ProjectedAsCollectionDto, an empty input yields an empty sequence with no
            // null-object type. Each entity is mapped lazily on enumeration.
            return manifestacoesDestinatario
                .ToListEmptyWhenNull()
                .Select(x =>
                {
                    return ProjectedAsManifestacaoDestinatarioRelatorioDto(x);
                });
        }

        static ManifestacaoDestinatarioRelatorioDto ProjectedAsManifestacaoDestinatarioRelatorioDto(this ManifestacaoDestinatario manifestacaoDestinatario)
        {
            return new ManifestacaoDestinatarioRelatorioDto
            {
                ChaveAcesso = manifestacaoDestinatario.ChaveAcesso.ToStringEmptyWhenNull(),
                RazaoSocial = manifestacaoDestinatario.RazaoSocial.ToStringEmptyWhenNull(),
                Cnpj = manifestacaoDestinatario.Cnpj.ToStringEmptyWhenNull(),
                Cpf = manifestacaoDestinatario.Cpf.ToStringEmptyWhenNull(),
                DataHoraEmissao = manifestacaoDestinatario.DataHoraEmissao,
                DataHoraAutorizacao = manifestacaoDestinatario.DataHoraAutorizacao,
                ValorTotal = manifestacaoDestinatario.ValorTotal,
                Situacao = manifestacaoDestinatario.Situacao.Descricao.ToStringEmptyWhenNull(),
                XmlImportado = manifestacaoDestinatario.XmlImportado,
                TipoOperacao = manifestacaoDestinatario.TipoOperacao
            };
        }
    }
}
