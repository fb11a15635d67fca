/*
 * Converts the ConfiguracaoServidor aggregate, made of six groups such as NFe, Backup and
 * RotinaAutomatizada, to its DTO and back. The forward projection passes the DTO and the entity to
 * a further ProjectedAsDto overload. Morfar rebuilds the aggregate through the server factory,
 * with Ativo, Id and Versao from the DTO and the company reference from the caller.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ConfiguracaoServidorProjection
    {
        /// <summary>
        /// There is no null guard, so a null configuracao throws when NFe is read.
        /// </summary>
        public static ConfiguracaoServidorDto ProjectedAsDto(this Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.ConfiguracaoServidor configuracao)
        {
            // The as cast returns null, rather than throwing, if the chained call's result is not
            // a ConfiguracaoServidorDto.
            return new ConfiguracaoServidorDto
            {
                NFe = configuracao.NFe.ProjectedAsDto(),
                Geral = configuracao.Geral.ProjectedAsDto(),
                Revenda = configuracao.Revenda.ProjectedAsDto(),
                Backup = configuracao.Backup.ProjectedAsDto(),
                Catraca = configuracao.Catraca.ProjectedAsDto(),
                RotinaAutomatizada = configuracao.RotinaAutomatizada.ProjectedAsDto()
            }
            .ProjectedAsDto(configuracao) as ConfiguracaoServidorDto;
        }

        public static Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.ConfiguracaoServidor Morfar(this ConfiguracaoServidorDto configuracaoDto, string empresaReferencia)
        {
            // This uses the same six groups as the projection above. A group added on only one
            // side is lost on a round trip.
            return FluentFactory<Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.ConfiguracaoServidorFactory>.Init()
                .SetarAtivo(configuracaoDto.Ativo)
                .SetarId(configuracaoDto.Id)
                .SetarVersao(configuracaoDto.Versao)
                .SetarNFe(configuracaoDto.NFe.Morfar())
                .SetarGeral(configuracaoDto.Geral.Morfar())
                .SetarRevenda(configuracaoDto.Revenda.Morfar())
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarBackup(configuracaoDto.Backup.Morfar())
                .SetarCatraca(configuracaoDto.Catraca.Morfar())
                .SetarRotinaAutomatizada(configuracaoDto.RotinaAutomatizada.Morfar())
                .Criar();
        }
    }
}
