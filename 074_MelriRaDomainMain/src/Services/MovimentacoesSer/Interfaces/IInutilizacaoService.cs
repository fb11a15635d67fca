/*
 * Declares the Inutilizacao workflow for fiscal numbering. ObterObjetoInutilizacao builds the
 * object from a justification, a fiscal document and a user name. GerarXmlInutilizacaoAssinado
 * produces a signed XML string, and ProcessarRetornoInutilizacao consumes an XML string.
 * Inutilizar takes the object and returns an Inutilizacao.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IInutilizacaoService
    {
        Inutilizacao Inutilizar(Inutilizacao inutilizacao, ConfiguracaoServidor configuracaoServidor, IUsuarioIdentity usuarioIdentity);

        string GerarXmlInutilizacaoAssinado(Inutilizacao inutilizacao, ConfiguracaoServidor configuracoes, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes the XML as a separate string argument, so the XML and the Inutilizacao object
        /// reach the method independently and both must refer to the same record.
        /// </summary>
        Inutilizacao ProcessarRetornoInutilizacao(Inutilizacao inutilizacao , ConfiguracaoServidor configuracoes, string xmlInutilizacao, IUsuarioIdentity usuarioIdentity);

        Inutilizacao ObterObjetoInutilizacao(string justificativa, DocumentoFiscal documentoFiscal, string nomeUsuario);
    }
}
