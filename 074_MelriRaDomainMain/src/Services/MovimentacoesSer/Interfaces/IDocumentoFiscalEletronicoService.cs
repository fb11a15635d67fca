/*
 * Declares the shared contract for electronic fiscal documents: batch transmission, status query,
 * cancellation, receipt query and two XML-rebuilding operations. Every member takes the acting
 * user's identity. The NFC-e and NF-e service interfaces both inherit it.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IDocumentoFiscalEletronicoService
    {
        /// <summary>
        /// Transmitir works on a list of documents and returns nothing. Callers read results from
        /// the documents or elsewhere, not from a return value. configuracaoServidor defaults to
        /// null.
        /// </summary>
        void Transmitir(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity, ConfiguracaoServidor configuracaoServidor = null);
        
        IRetornoConsultaSituacaoFacade ConsultarSituacao(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Cancelar takes a free-text justification and a second access key as plain strings. It
        /// returns the event-sending facade rather than updating a list in place.
        /// </summary>
        IRetornoEnvioEventoFacade Cancelar(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, string justificativa, string chaveAcessoSubstituida);

        /// <summary>
        /// Like Transmitir, ConsultarRecibo takes a list and returns void.
        /// </summary>
        void ConsultarRecibo(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity);

        void RecriarXmlProcessamento(IDocumentoFiscalEletronico documentoFiscalEletronico, IUsuarioIdentity usuarioIdentity);

        void CriarXmlMovimentacaoConsultaSituacao(IDocumentoFiscalEletronico documentoFiscalEletronico, IUsuarioIdentity usuarioIdentity);
    }
}
