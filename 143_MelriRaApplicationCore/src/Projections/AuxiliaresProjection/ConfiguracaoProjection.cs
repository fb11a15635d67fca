/*
 * Converts the Configuracao aggregate to ConfiguracaoDto and back. The forward projection turns
 * the Id into a string, copies DataInclusao and hands each of the nine groups to its own
 * ProjectedAsDto. Morfar sends the DTO's groups through their Morfar overloads into
 * ConfiguracaoFactory, together with Ativo, Id and Versao from the DTO and the company reference
 * from the caller. A separate region projects the e-mail settings.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ConfiguracaoProjection
    {
        public static ConfiguracaoDto ProjectedAsDto(this Configuracao configuracao)
        {
            // A null configuration yields a ConfiguracaoDtoNull rather than null.
            if (!configuracao.IsNull())
            {
                return new ConfiguracaoDto
                {
                    Id = configuracao.Id.ToString(),
                    DataInclusao = configuracao.DataInclusao,
                    Geral = configuracao.Geral.ProjectedAsDto(),
                    Auxiliar = configuracao.Auxiliar.ProjectedAsDto(),
                    Financeiro = configuracao.Financeiro.ProjectedAsDto(),
                    Saida = configuracao.Saida.ProjectedAsDto(),
                    Entrada = configuracao.Entrada.ProjectedAsDto(),
                    Industria = configuracao.Industria.ProjectedAsDto(),
                    AutoatendimentoRestaurante = configuracao.AutoatendimentoRestaurante.ProjectedAsDto(),
                    Ecommerce = configuracao.Ecommerce.ProjectedAsDto(),
                    Automacao = configuracao.Automacao.ProjectedAsDto()
                };
            }
            return new ConfiguracaoDtoNull();
        }

        /// <summary>
        /// empresaReferencia comes from the caller, not from the DTO, and DataInclusao is not
        /// passed to the factory.
        /// </summary>
        public static Configuracao Morfar(this ConfiguracaoDto configuracaoDto, string empresaReferencia)
        {
            return FluentFactory<ConfiguracaoFactory>.Init()
                .SetarAtivo(configuracaoDto.Ativo)
                .SetarId(configuracaoDto.Id)
                .SetarVersao(configuracaoDto.Versao)
                .SetarGeral(configuracaoDto.Geral.Morfar())
                .SetarAuxiliar(configuracaoDto.Auxiliar.Morfar())
                .SetarEntrada(configuracaoDto.Entrada.Morfar())
                .SetarSaida(configuracaoDto.Saida.Morfar())
                .SetarFinanceiro(configuracaoDto.Financeiro.Morfar())
                .SetarIndustria(configuracaoDto.Industria.Morfar())
                .SetarAutoatendimentoRestaurante(configuracaoDto.AutoatendimentoRestaurante.Morfar())
                .SetarEcommerce(configuracaoDto.Ecommerce.Morfar())
                .SetarAutomacao(configuracaoDto.Automacao.Morfar())
                .SetarEmpresaReferencia(empresaReferencia)
                .Criar();
        }
        #region Email
        /// <summary>
        /// There is no null guard, so a null e-mail configuration throws on its first property
        /// read. The e-mail template comes from ObterEmailModelo and not from a property.
        /// </summary>
        public static ConfiguracaoEmailDto ProjectedAsDto(this ConfiguracaoEmail configuracao)
        {
            return new ConfiguracaoEmailDto
            {
                EnviarCopiaRemetente = configuracao.EnviarCopiaRemetente,
                EnviarEmailAutomaticamente = configuracao.EnviarEmailAutomaticamente,
                PortaEmail = configuracao.PortaEmail,
                UsaSsl = configuracao.UsaSsl,
                ServidorSmtp = configuracao.ServidorSmtp.ToStringEmptyWhenNull(),
                UsuarioEmail = configuracao.UsuarioEmail.ToStringEmptyWhenNull(),
                SenhaEmail = configuracao.SenhaEmail.ToStringEmptyWhenNull(),
                ModeloEmail = configuracao.ObterEmailModelo().ProjectedAsDto(),
                IgnorarCertificadoInvalido = configuracao.IgnorarCertificadoInvalido
            };
        }
        #endregion
    }
}
