/*
 * Declares the NF-e recipient manifestation service. It queries documents for a company, sends
 * manifestation events by access key and downloads the NF-e XML as a string. Each operation takes
 * the company as a Pessoa and a ConfiguracaoServidor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IManifestacaoDestinatarioService
    {
        /// <summary>
        /// Faz o processo de consulta para NFes pendentes de manifestação pelo destinatario empresa
        /// </summary>
        IConsultaDocumentoRetornoFacade ConsultarDocumentos(Pessoa empresa, ConfiguracaoServidor configuracaoServidor);

        /// <summary>
        /// The general sender takes the HistoricoManifestacaoDestinatario to send as an argument.
        /// </summary>
        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatario(Pessoa empresa, string chaveAcesso, HistoricoManifestacaoDestinatario situacao, ConfiguracaoServidor configuracaoServidor);

        /// <summary>
        /// Unlike the general sender, this one takes no HistoricoManifestacaoDestinatario argument,
        /// so the event it sends is fixed by the method itself.
        /// </summary>
        IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioConfirmarOperacao(Pessoa empresa, string chaveAcesso, ConfiguracaoServidor configuracaoServidor);

        /// <summary>
        /// Returns the XML as a string rather than a facade, so errors cannot come back through a
        /// result object of this signature.
        /// </summary>
        string EfetuarDownloadXmlNFe(Pessoa empresa, string chaveAcesso, ConfiguracaoServidor configuracaoServidor);
    }
}
