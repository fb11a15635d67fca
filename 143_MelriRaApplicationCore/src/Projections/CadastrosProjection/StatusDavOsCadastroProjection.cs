/*
 * Maps StatusDavOsCadastro entities to StatusDavOsCadastroDto and back, including the WhatsApp
 * message template fields. ProjectedAsDto builds the DTO and hands it to
 * EntityProjection.ProjectedAsDto together with the entity. ProjectedAsCollectionDto applies it to
 * each item, and Morfar rebuilds the entity through the fluent StatusDavOsCadastroFactory. A null
 * entity and the StatusDavOsCadastroDtoNull object stand for each other in both directions.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class StatusDavOsCadastroProjection
    {
        public static StatusDavOsCadastroDto ProjectedAsDto(this StatusDavOsCadastro statusDavOsCadastro)
        {
            // Text fields pass through ToStringEmptyWhenNull, so they come out empty rather than
            // null. Codigo, Padrao and EnviarImpressoWhatsApp are copied as they are. The cast on
            // the StatusDavOsCadastroDtoNull branch gives both arms of the conditional the common
            // type StatusDavOsCadastroDto.
            return !statusDavOsCadastro.IsNull()
                ? (StatusDavOsCadastroDto)EntityProjection.ProjectedAsDto(new StatusDavOsCadastroDto()
                {
                    Codigo = statusDavOsCadastro.Codigo,
                    Descricao = statusDavOsCadastro.Descricao.ToStringEmptyWhenNull(),
                    Cor = statusDavOsCadastro.Cor.ToStringEmptyWhenNull(),
                    Padrao = statusDavOsCadastro.Padrao,
                    ModeloMensagemWhatsAppReferencia = statusDavOsCadastro.ModeloMensagemWhatsAppReferencia.ToStringEmptyWhenNull(),
                    DescricaoModeloMensagemWhatsApp = statusDavOsCadastro.DescricaoModeloMensagemWhatsApp.ToStringEmptyWhenNull(),
                    EnviarImpressoWhatsApp = statusDavOsCadastro.EnviarImpressoWhatsApp
                }, statusDavOsCadastro) : (StatusDavOsCadastroDto)new StatusDavOsCadastroDtoNull();
        }

        public static IEnumerable<StatusDavOsCadastroDto> ProjectedAsCollectionDto(this IEnumerable<StatusDavOsCadastro> statusDavOsCadastros)
        {
            // The list is built once and shared by Any and Select. Projection happens lazily, each
            // time the result is enumerated. An empty input returns an empty
            // List<StatusDavOsCadastroDtoNull>.
            var enu = statusDavOsCadastros.ToListEmptyWhenNull();
            return enu.Any()
                ? enu.Select(ProjectedAsDto)
                : new List<StatusDavOsCadastroDtoNull>();
        }

        public static StatusDavOsCadastro Morfar(this StatusDavOsCadastroDto statusDavOsCadastroDto)
        {
            // Each DTO field, including Ativo, Versao and Id, goes to the factory before Criar
            // builds the entity. A StatusDavOsCadastroDtoNull is not rebuilt and yields null,
            // matching the null branch of ProjectedAsDto.
            return !statusDavOsCadastroDto.Is<StatusDavOsCadastroDtoNull>()
                ? FluentFactory<StatusDavOsCadastroFactory>
                .Init()
                .SetarCodigo(statusDavOsCadastroDto.Codigo)
                .SetarDescricao(statusDavOsCadastroDto.Descricao)
                .SetarCor(statusDavOsCadastroDto.Cor)
                .SetarPadrao(statusDavOsCadastroDto.Padrao)
                .SetarModeloMensagemWhatsAppReferencia(statusDavOsCadastroDto.ModeloMensagemWhatsAppReferencia)
                .SetarDescricaoModeloMensagemWhatsApp(statusDavOsCadastroDto.DescricaoModeloMensagemWhatsApp)
                .SetarEnviarImpressoWhatsApp(statusDavOsCadastroDto.EnviarImpressoWhatsApp)
                .SetarAtivo(statusDavOsCadastroDto.Ativo)
                .SetarVersao(statusDavOsCadastroDto.Versao)
                .SetarId(statusDavOsCadastroDto.Id)
                .Criar()
                : null;
        }
    }
}
