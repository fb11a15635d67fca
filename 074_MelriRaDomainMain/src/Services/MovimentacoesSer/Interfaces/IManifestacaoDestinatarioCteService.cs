/*
 * Declares the CT-e recipient manifestation service. It queries documents for a company and sends
 * either a disagreement event or its cancellation. Each call takes the company as a Pessoa and a
 * ConfiguracaoServidor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IManifestacaoDestinatarioCteService
    {
        IConsultaDocumentoRetornoCteFacade ConsultarDocumentos(Pessoa empresa, ConfiguracaoServidor configuracaoServidor);

        /// <summary>
        /// Both sending methods share one signature: company, access key, a
        /// HistoricoManifestacaoDestinatarioCte and server configuration. Both return
        /// IManifestacaoDestinatarioRetornoFacade.
        /// </summary>
        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioDesacordo(Pessoa empresa, string chaveAcesso,
            HistoricoManifestacaoDestinatarioCte situacao, ConfiguracaoServidor configuracaoServidor);

        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCancelamentoDesacordo(Pessoa empresa, string chaveAcesso,
            HistoricoManifestacaoDestinatarioCte situacao, ConfiguracaoServidor configuracaoServidor);
    }
}
