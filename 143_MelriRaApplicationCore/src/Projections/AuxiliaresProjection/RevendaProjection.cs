/*
 * Converts a Revenda entity into a RevendaServidorDto and back again. Going out, each field is
 * copied straight across, and the string and byte-array fields are passed through the
 * EmptyWhenNull helpers. Coming in, every DTO field goes through a chain of setters on
 * GrupoConfiguracaoServidorFactory, and Criar builds the entity at the end.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class RevendaProjection
    {
        public static RevendaServidorDto ProjectedAsDto(this Revenda revenda)
        {
            // The DTO's WhatsApp property is filled from the entity's Telefone, and Morfar passes
            // it back through SetarWhatsApp, so both names carry the same value across a round
            // trip.
            return new RevendaServidorDto()
            {
                RazaoSocial = revenda.RazaoSocial.ToStringEmptyWhenNull(),
                Contato = revenda.Contato.ToStringEmptyWhenNull(),
                Site = revenda.Site.ToStringEmptyWhenNull(),
                Email = revenda.Email.ToStringEmptyWhenNull(),
                WhatsApp = revenda.Telefone.ToStringEmptyWhenNull(),
                ReceberEmailDeSuporte = revenda.ReceberEmailDeSuporte,
                ImagemFundo = revenda.ImagemFundo.ToArrayByteEmptyWhenNull(),
                DataInicioEnvioArquivosBlocoX = revenda.DataInicioEnvioArquivosBlocoX,
                Cnpj = revenda.Cnpj.ToStringEmptyWhenNull(),
                MensagemRetornoSucessoEnvioSolicitacao = revenda.MensagemRetornoSucessoEnvioSolicitacao.ToStringEmptyWhenNull(),
                BloquearAlteracaoCodigoInterno = revenda.BloquearAlteracaoCodigoInterno,
                UtilizarMasterRemote = revenda.UtilizarMasterRemote
            };
        }

        /// <summary>
        /// Each DTO field has its own setter, and Criar ends the chain. The as cast yields null
        /// instead of throwing if the created object is not a Revenda.
        /// </summary>
        public static Revenda Morfar(this RevendaServidorDto revendaDto)
        {
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarRazaoSocial(revendaDto.RazaoSocial)
                .SetarContato(revendaDto.Contato)
                .SetarSite(revendaDto.Site)
                .SetarWhatsApp(revendaDto.WhatsApp)
                .SetarEmail(revendaDto.Email)
                .SetarReceberEmailDeSuporte(revendaDto.ReceberEmailDeSuporte)
                .SetarImagemFundo(revendaDto.ImagemFundo)
                .SetarDataInicioEnvioArquivosBlocoX(revendaDto.DataInicioEnvioArquivosBlocoX)
                .SetarCnpj(revendaDto.Cnpj)
                .SetarMensagemRetornoSucessoEnvioSolicitacao(revendaDto.MensagemRetornoSucessoEnvioSolicitacao)
                .SetarBloquearAlteracaoCodigoInterno(revendaDto.BloquearAlteracaoCodigoInterno)
                .SetarUtilizarMasterRemote(revendaDto.UtilizarMasterRemote)
                .Criar<Revenda>() as Revenda;
        }
    }
}
