/*
 * Sends electronic fiscal documents to the tax authority, queries their receipts and status, and
 * cancels them, all through a DocumentoEletronicoNFeStrategyService. Each public entry point first
 * calls an Iniciar overload, which loads the server configuration and builds a new strategy
 * service from a configuration that the subclass supplies. Both are stored in fields that every
 * later step reads, so Iniciar must run before any send or query. Subclasses supply access keys,
 * lot sequences and EnviarLote, and can use an asynchronous helper (send, then poll the receipt up
 * to three times) or a synchronous one. Each response becomes a history entry on the documents,
 * with its status code mapped to a movement situation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Util;
using MongoDB.Bson;
using NotaFiscalConsumidorEletronicaSaida = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.NotaFiscalConsumidorEletronica;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Base for the services of each document model; derived classes choose the configuration,
    /// numbering and sending mode, while this class owns the send, query and cancel flow and the
    /// history entries.
    /// </summary>
    public abstract class DocumentoFiscalEletronicoService
    {
        /// <summary>
        /// Reads the server configuration for a user; both Iniciar overloads use it, and the list
        /// overload uses it only when no configuration is passed in.
        /// </summary>
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// Rebuilt on every Iniciar call, so it always reflects the company or CNPJ of the most
        /// recent call; it stays null until Iniciar has run.
        /// </summary>
        protected DocumentoEletronicoNFeStrategyService DocumentoEletronicoNFeStrategyService;
        /// <summary>
        /// Set by each Iniciar call from the argument or the repository; Iniciar throws rather than
        /// leave it null.
        /// </summary>
        protected ConfiguracaoServidor ConfiguracaoServidor;
        /// <summary>
        /// Used only when a rejected consumer note gets its access key corrected, to query that
        /// note's status again.
        /// </summary>
        private readonly IConsultarSituacaoService _consultarSituacaoService;

        protected DocumentoFiscalEletronicoService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                                   IConsultarSituacaoService consultarSituacaoService)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _consultarSituacaoService = consultarSituacaoService;
        }

        /// <summary>
        /// Called by the list overload of Iniciar before the strategy service is built, so the
        /// documents have their access keys before anything is sent.
        /// </summary>
        protected abstract void PreencherNumeroChaveAcesso(IEnumerable<IDocumentoFiscalEletronico> documentos);

        /// <summary>
        /// Gives the configuration for the company and document type that the list overload of
        /// Iniciar takes from the first document.
        /// </summary>
        protected abstract IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(PessoaHistorico empresa,
                                                                                    TipoDocumento tipoDocumento);

        /// <summary>
        /// Gives the configuration for the key-based Iniciar, which has no document and so works
        /// from the IBGE code and CNPJ.
        /// </summary>
        protected abstract IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(int codigoIbge, string cnpj);

        /// <summary>
        /// Takes the company and model from the first document only, so every document in the list
        /// is treated as one company and one type; the list must not be empty, which Transmitir
        /// checks before calling.
        /// </summary>
        protected virtual void Iniciar(IList<IDocumentoFiscalEletronico> documentos,
                                       IUsuarioIdentity usuarioIdentity,
                                       ConfiguracaoServidor configuracaoServidor = null)
        {
            var empresa = documentos.FirstOrDefault().Empresa;
            // A model that is exactly NotaFiscalConsumidorEletronica selects the consumer-note
            // configuration; every other model selects the regular fiscal note.
            var tipoDocumento = documentos.FirstOrDefault().Modelo.IsExactlyObject<NotaFiscalConsumidorEletronica>()
                                    ? TipoDocumento.NotaFiscalConsumidor
                                    : TipoDocumento.NotaFiscal;
            // A configuration passed by the caller wins; otherwise it is read from the repository
            // for the user.
            ConfiguracaoServidor = configuracaoServidor.IsNull()
                                       ? _configuracaoServidorRepositoryRead.Get(usuarioIdentity)
                                       : configuracaoServidor;

            // Callers wrap this exception in their own message, so the final text repeats the
            // configuration failure with this message appended.
            if (ConfiguracaoServidor.IsNull())
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor!");
            }

            // Keys are filled before the strategy service exists; the service is built last, from
            // the same company and type.
            PreencherNumeroChaveAcesso(documentos);
            DocumentoEletronicoNFeStrategyService =
                new DocumentoEletronicoNFeStrategyService(
                    new DocumentoFiscalServiceFacade(ObterConfiguracaoDocumentoEletronico(empresa, tipoDocumento)));
        }

        /// <summary>
        /// Used when there is only an access key, IBGE code and CNPJ: it loads the configuration
        /// and builds the strategy service, but fills no keys.
        /// </summary>
        protected virtual void Iniciar(string chaveAcesso, int codigoIbge, string cnpj, IUsuarioIdentity usuarioIdentity)
        {
            ConfiguracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            if (ConfiguracaoServidor.IsNull())
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor!");
            }

            DocumentoEletronicoNFeStrategyService =
                new DocumentoEletronicoNFeStrategyService(
                    new DocumentoFiscalServiceFacade(this.ObterConfiguracaoDocumentoEletronico(codigoIbge, cnpj)));
        }

        /// <summary>
        /// Blocks the calling thread for a time that grows with the attempt: attempt 1 waits 1
        /// second and attempt 2 waits 2 seconds.
        /// </summary>
        private void Aguardar(int numeroTentativa)
        {
            Thread.Sleep(numeroTentativa * 1000);
        }

        /// <summary>
        /// Sends only documents whose situation is not Concluido; if none remain it returns before
        /// Iniciar, so nothing is configured or sent.
        /// </summary>
        public virtual void Transmitir(IList<IDocumentoFiscalEletronico> documentos,
                                       IUsuarioIdentity usuarioIdentity,
                                       ConfiguracaoServidor configuracaoServidor = null)
        {
            var documentosParaTransmitir = documentos.Where(x => x.Situacao.IsNot<Concluido>()).ToListEmptyWhenNull();

            if (documentosParaTransmitir.IsEmpty()) { return; }

            try
            {
                // Iniciar receives the filtered list, so the company and type come from the first
                // document that is still pending.
                this.Iniciar(documentosParaTransmitir, usuarioIdentity, configuracaoServidor);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message,
                                    ex);
            }

            // The subclass decides how the lot is sent, using the filtered list and the strategy
            // service that Iniciar has just built.
            this.EnviarLote(documentosParaTransmitir, usuarioIdentity);
        }

        /// <summary>
        /// Lot number for sends, taken from the company's reference id; the sending helpers read it
        /// from the first document.
        /// </summary>
        protected abstract long ObterSequenciaLoteDocumentoEletronico(ObjectId empresaReferencia);

        /// <summary>
        /// Receives only documents that are not Concluido, after Iniciar has set up the strategy
        /// service.
        /// </summary>
        protected abstract void EnviarLote(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Lot number used as the event id when a cancellation is built.
        /// </summary>
        protected abstract long ObterSequenciaLoteCancelamentoDocumentoEletronico(ObjectId empresaReferencia);

        protected abstract long ObterSequenciaLoteConciliacaoFinanceira(ObjectId empresaReferencia);

        /// <summary>
        /// Asynchronous send: first resume any document already in Transmitido from its saved
        /// receipt, then send the rest as one lot, record a history for each, and poll the receipt
        /// when the lot is accepted.
        /// </summary>
        protected virtual void EnviarLoteAssincrono(IList<IDocumentoFiscalEletronico> documentos,
                                                    IUsuarioIdentity usuarioIdentity)
        {
            if (documentos.Count == 0)
            {
                return;
            }

            IList<IDocumentoFiscalEletronico> documentosValidos;

            // Primeiro consulta não processados
            foreach (var documento in documentos.Where(x => x.Situacao.Is<Transmitido>()).ToListEmptyWhenNull())
            {
                // Takes the most recent HistoricoTransmitido by date, so the query reuses the
                // receipt number from the latest send instead of sending the document again.
                var historico = documento.Historicos.OrderBy(x => x.DataHora).LastOrDefault(x => x is HistoricoTransmitido) as HistoricoTransmitido;

                if (!historico.IsNull())
                {
                    this.ConsultarReciboLote(usuarioIdentity, historico.TipoAmbiente, historico.NumeroRecibo, documento);
                }
            }

            // The list is recomputed after those queries, so only documents that are not
            // Transmitido at this point go into the new lot.
            documentosValidos = documentos.Where(x => x.Situacao.IsNot<Transmitido>()).ToListEmptyWhenNull();
            if (!documentosValidos.Any())
            {
                return;
            }

            // The lot sequence comes from the company of the first remaining document.
            var contadorDeLoteFiscalEletronico =
                this.ObterSequenciaLoteDocumentoEletronico(documentosValidos.FirstOrDefault().Empresa.PessoaReferencia);
            var retornoEnvioLote = this.DocumentoEletronicoNFeStrategyService.EnviarLote(documentosValidos, contadorDeLoteFiscalEletronico);

            // A null send result leaves the documents without a new history and ends the method.
            if (retornoEnvioLote == null)
            {
                return;
            }

            foreach (var documento in documentosValidos)
            {
                // Every document in the lot gets the same history: status 103 maps to situation 11
                // and any other status to 6, and the receipt number and environment are saved so a
                // later call can resume the query from them.
                documento.AdicionarHistorico(FluentFactory<HistoricoFactory>.Init()
                                             .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                             .SetarSituacaoMovimentacao(retornoEnvioLote.CodigoStatus == 103 ? 11 : 6)
                                             .SetarObservacao(string.Format("{0} - {1} {2}", retornoEnvioLote.CodigoStatus, retornoEnvioLote.Motivo, retornoEnvioLote.MensagemSefaz))
                                             .SetarNumeroRecibo(retornoEnvioLote.NumeroRecibo)
                                             .SetarTipoAmbiente(retornoEnvioLote.TipoAmbiente)
                                             .Criar());
            }

            // A test setting can throw here, right after the transmitted history is recorded and
            // before any receipt query, leaving the documents in that state.
            if (AmbienteTeste.SimularErroAposHistoricoTransmitido())
                throw new Exception();

            // Only status 103 goes on to query the receipt; any other status ends here with the
            // history already recorded.
            if (retornoEnvioLote.CodigoStatus != 103)
            {
                return;
            }

            // One receipt covers the whole lot, so all documents are passed to a single query.
            this.ConsultarReciboLote(usuarioIdentity, retornoEnvioLote.TipoAmbiente, retornoEnvioLote.NumeroRecibo, documentosValidos.ToArray());
        }

        /// <summary>
        /// Polls the receipt, records the result on the documents, then handles consumer notes
        /// rejected with a corrected access key, in that order.
        /// </summary>
        private void ConsultarReciboLote(IUsuarioIdentity usuarioIdentity, int tipoAmbiente, long numeroRecibo, params IDocumentoFiscalEletronico[] documentos)
        {
            var consultaSituacaoLoteFacade = new ConsultaSituacaoLoteFacade(tipoAmbiente, numeroRecibo);

            var reciboRetornoFacade = this.ConsultarSituacaoLoteComTentativas(consultaSituacaoLoteFacade);
            this.AdicionarHistoricoRetorno(documentos, usuarioIdentity.NomeUsuario, reciboRetornoFacade);
            this.TratarChaveAcessoRejeitada(documentos, reciboRetornoFacade, usuarioIdentity);
        }

        /// <summary>
        /// Calls the query with attempt numbers 1, 2, 3 and returns the last response; for example
        /// 105, 105, 105 makes three calls with waits of 1 s and 2 s between them, and returns the
        /// third response.
        /// </summary>
        private IReciboRetornoFacade ConsultarSituacaoLoteComTentativas(IConsultaSituacaoLoteFacade consultaSituacaoLoteFacade)
        {
            IReciboRetornoFacade reciboRetornoFacade;
            for (int i = 1;; i++)
            {
                reciboRetornoFacade = (IReciboRetornoFacade) this.DocumentoEletronicoNFeStrategyService.ConsultarSituacaoLote(consultaSituacaoLoteFacade);
                if (!DeveConsultarNovamente(reciboRetornoFacade.CodigoStatus, i))
                    break;
            }
            return reciboRetornoFacade;
        }

        /// <summary>
        /// Only status 105 is retried; on the third attempt it stops, and it waits before each
        /// retry.
        /// </summary>
        private bool DeveConsultarNovamente(int codigoStatus, int numeroTentativa)
        {
            if (codigoStatus != 105)
            {
                return false;
            }
            if (numeroTentativa == 3)
            {
                return false;
            }
            Aguardar(numeroTentativa);

            return true;
        }

        /// <summary>
        /// Needs a prior Iniciar on this instance, because it uses the strategy service directly.
        /// For each document it takes the last HistoricoTransmitido in list order, not sorted by
        /// date, or else the current Historico if that is a HistoricoTransmitido; if neither exists
        /// it throws.
        /// </summary>
        public virtual void ConsultarRecibo(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity)
        {
            foreach (var documento in documentos)
            {
                var historico = documento.Historicos.LastOrDefault(x=> x is HistoricoTransmitido);
                if(historico.IsNull() && documento.Historico.To<HistoricoTransmitido>().IsNull())
                    throw new Exception("Documento fiscal não contém histórico de transmitido");

                var consultaSituacaoLoteFacade = historico.IsNull()
                                                     ? new ConsultaSituacaoLoteFacade(documento.Historico.To<HistoricoTransmitido>().TipoAmbiente, documento.Historico.To<HistoricoTransmitido>().NumeroRecibo)
                                                     : new ConsultaSituacaoLoteFacade(historico.To<HistoricoTransmitido>().TipoAmbiente, historico.To<HistoricoTransmitido>().NumeroRecibo);

                var reciboRetornoFacade = this.ConsultarSituacaoLoteComTentativas(consultaSituacaoLoteFacade);

                // The whole list is passed, so each returned protocol is matched to its document
                // by access key.
                AdicionarHistoricoRetorno(documentos, usuarioIdentity.NomeUsuario, reciboRetornoFacade);
            }
        }

        /// <summary>
        /// Each returned protocol is matched to a document by access key, falling back to the first
        /// document, and gets a history with its situation, protocol number, authorized XML and
        /// corrected key. With no protocols, the lot-level status is recorded on the first document
        /// only.
        /// </summary>
        private void AdicionarHistoricoRetorno(IList<IDocumentoFiscalEletronico> documentos, string nomeUsuario, IReciboRetornoFacade reciboRetornoFacade)
        {
            if(reciboRetornoFacade.ProtocolosRecebimentoNFeFacade.Any())
            {
                foreach (var protocolo in reciboRetornoFacade.ProtocolosRecebimentoNFeFacade)
                {
                    var documento = documentos.FirstOrDefault(x => x.ChaveAcesso == protocolo.ChaveAcesso) ?? documentos.FirstOrDefault();

                    // The XML is read through a file generator for the document company's CPF or
                    // CNPJ, which may be null when the document or company is missing.
                    var geradorArquivos = new GeradorArquivos(documento?.Empresa?.CpfCnpj);

                    var historico = FluentFactory<HistoricoFactory>.Init()
                                                                   .SetarNomeUsuario(nomeUsuario)
                                                                   .SetarSituacaoMovimentacao(ObterSituacaoMovimentacao(protocolo.CodigoStatus))
                                                                   .SetarObservacao(
                                                                       $"{protocolo.CodigoStatus} - {protocolo.Motivo} {protocolo.MensagemSefaz}\nChave: {protocolo.ChaveAcesso}")
                                                                   .SetarNumeroProtoloco(protocolo.Protocolo)
                                                                   .SetarXml(geradorArquivos.ObterProcNfe(protocolo.ChaveAcesso))
                                                                   .SetarChaveAcessoCorreta(protocolo.ChaveAcessoCorreta)
                                                                   .Criar();

                    documento.AdicionarHistorico(historico);
                }
            }
            else
            {
                var documento = documentos.FirstOrDefault();
                var historico = FluentFactory<HistoricoFactory>.Init()
                                                               .SetarNomeUsuario(nomeUsuario)
                                                               .SetarSituacaoMovimentacao(ObterSituacaoMovimentacao(reciboRetornoFacade.CodigoStatus))
                                                               .SetarObservacao($"{reciboRetornoFacade.CodigoStatus} - {reciboRetornoFacade.Motivo}")
                                                               .Criar();

                documento.AdicionarHistorico(historico);
            }
        }

        /// <summary>
        /// Maps a status code to a situation code: 100 and 150 give 13; 110, 205, 301 and 302 give
        /// 7; any other status, such as 539, gives 6.
        /// </summary>
        private int ObterSituacaoMovimentacao(int codigoStatusSefaz)
        {
            switch (codigoStatusSefaz)
            {
                case 150:
                case 100: return 13;
                case 205:
                case 301:
                case 302:
                case 110: return 7;
            }

            return 6;
        }

        /// <summary>
        /// Synchronous send: the response already contains the protocols, so the result is recorded
        /// right away without polling.
        /// </summary>
        protected virtual void EnviarLoteSincrono(IList<IDocumentoFiscalEletronico> documentos,
                                                  IUsuarioIdentity usuarioIdentity)
        {
            if (documentos.Count == 0)
            {
                return;
            }

            var contadorDeLoteNfe =
                this.ObterSequenciaLoteDocumentoEletronico(documentos.FirstOrDefault().Empresa.PessoaReferencia);
            var resultadoConsultaLote = this.DocumentoEletronicoNFeStrategyService.EnviarLoteSincrono(documentos, contadorDeLoteNfe);

            foreach (var documento in documentos)
            {
                // Unlike the asynchronous path, this history always uses situation 11, whatever
                // status the lot returned.
                documento.AdicionarHistorico(FluentFactory<HistoricoFactory>.Init()
                                             .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                             .SetarSituacaoMovimentacao(11)
                                             .SetarObservacao(string.Format("{0} - {1}", resultadoConsultaLote.CodigoStatus, resultadoConsultaLote.Motivo))
                                             .SetarNumeroRecibo(resultadoConsultaLote.NumeroRecibo)
                                             .SetarTipoAmbiente(resultadoConsultaLote.TipoAmbiente)
                                             .Criar());
            }

            // The same test hook as the asynchronous path: it can throw after the transmitted
            // history and before the result is recorded.
            if (AmbienteTeste.SimularErroAposHistoricoTransmitido())
                throw new Exception();

            // The lot response is treated as a receipt response, so its protocols are recorded
            // exactly as a polled receipt would be.
            this.AdicionarHistoricoRetorno(documentos, usuarioIdentity.NomeUsuario, resultadoConsultaLote);

            this.TratarChaveAcessoRejeitada(documentos, resultadoConsultaLote, usuarioIdentity);
        }

        /// <summary>
        /// Handles only outgoing consumer notes whose protocol maps to situation 6.
        /// </summary>
        private void TratarChaveAcessoRejeitada(IList<IDocumentoFiscalEletronico> documentos, IReciboRetornoFacade resultadoConsultaLote, IUsuarioIdentity usuarioIdentity)
        {
            foreach (var protocolo in resultadoConsultaLote.ProtocolosRecebimentoNFeFacade)
            {
                var documento = documentos.FirstOrDefault(x => x.ChaveAcesso == protocolo.ChaveAcesso);
                if (documento.IsNot<NotaFiscalConsumidorEletronicaSaida>())
                {
                    continue;
                }

                if (this.ObterSituacaoMovimentacao(protocolo.CodigoStatus) != 6)
                {
                    continue;
                }

                // For status 539 the note takes the corrected key only when its first access key
                // equals the corrected key the response returned. It then queries its status again
                // and removes the authorized XML saved under the rejected key; every other case is
                // skipped.
                if (protocolo.CodigoStatus.Equals(539))
                {
                    if (documento.PrimeiraChaveAcesso != protocolo.ChaveAcessoCorreta) continue;

                    documento.SetarChaveAcesso(protocolo.ChaveAcessoCorreta);

                    _consultarSituacaoService.ConsultarSituacao(documento.To<EntityBase>().Id.ToString(), usuarioIdentity, documento as Movimentacao);
                    new GeradorArquivos(documento.Empresa?.CpfCnpj).RemoverXmlPastaAutorizado(protocolo.ChaveAcesso);
                }
            }
        }

        /// <summary>
        /// Returns null for a null document. Otherwise it configures for that single document,
        /// finds the authorization protocol, and sends either a plain cancellation or, when a
        /// substitute key is given, a substitution cancellation.
        /// </summary>
        public virtual IRetornoEnvioEventoFacade Cancelar(IDocumentoFiscalEletronico documento,
                                                          IUsuarioIdentity usuarioIdentity, string justificativa, string chaveSubstituta = null)
        {
            if (documento.IsNull())
            {
                return null;
            }

            try
            {
                this.Iniciar(new List<IDocumentoFiscalEletronico> { documento }, usuarioIdentity);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message, ex);
            }

            var contadorDeLoteFiscalEletronico = this.ObterSequenciaLoteCancelamentoDocumentoEletronico(documento.Empresa.PessoaReferencia);

            // Prefers the protocol from the latest HistoricoAutorizado, so a status query is made
            // only when no authorization was recorded.
            var historicoAutorizado = documento.Historicos.OfType<HistoricoAutorizado>().LastOrDefault();
            string protocoloMarcarUso = historicoAutorizado?.NumeroProtocolo;

            if (protocoloMarcarUso == null)
            {
                // ConsultarSituacao runs Iniciar again for the same document, rebuilding the
                // strategy service before the cancel call.
                var consultaSituacao = this.ConsultarSituacao(documento, usuarioIdentity);
                // Only status 100 supplies a protocol, from the first protocol in the response;
                // any other status, or a missing protocol, leads to the exception below.
                if (consultaSituacao.CodigoStatus == 100)
                {
                    var protocoloConsultaSituacaoNFeFacade = consultaSituacao.ProtocolosConsultaSituacaoNfeFacade.FirstOrDefault();
                    protocoloMarcarUso = protocoloConsultaSituacaoNFeFacade?.NumeroProtocolo;
                }

                if (protocoloMarcarUso == null)
                {
                    throw new Exception("Não foi possível consultar o número de protocolo.");
                }
            }

            ICancelaDocumentoFacade cancelaDocumentoFacade;

            if(string.IsNullOrEmpty(chaveSubstituta))
            {
                 // The cancellation lot sequence is passed as a string id, together with the
                 // access key, protocol and justification.
                 cancelaDocumentoFacade = new CancelaDocumentoFacade(contadorDeLoteFiscalEletronico.ToString(), documento.ChaveAcesso,
                                                               protocoloMarcarUso, justificativa);
            }
            else
            {
                cancelaDocumentoFacade = new CancelamentoDocumentoSubstituicaoFacade(chaveSubstituta, contadorDeLoteFiscalEletronico.ToString(), documento.ChaveAcesso,
                                                               protocoloMarcarUso, justificativa);
            }            

            var retorno = (IRetornoEnvioEventoFacade)this.DocumentoEletronicoNFeStrategyService.Cancelar(cancelaDocumentoFacade);

            // The response is both recorded on the document and returned, so callers also see
            // status codes that this method does not turn into an exception.
            this.TratarCancelamentoDocumento(documento, usuarioIdentity, retorno);

            return retorno;
        }

        /// <summary>
        /// Status 135 or 155 needs no history. Status 573 throws with its code and reason. Any
        /// other status adds a rejection history that keeps the document's current situation.
        /// </summary>
        private void TratarCancelamentoDocumento(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity,
                                                 IRetornoEnvioEventoFacade retorno)
        {
            if (this.EhEventoRegistrado(retorno.CodigoStatus))
            {
                return;
            }

            if (retorno.CodigoStatus == 573)
            {
                throw new Exception(string.Format("{0} - {1}", retorno.CodigoStatus, retorno.Motivo));
            }

            documento.AdicionarHistoricoSemAlterarSituacao(
                FluentFactory<HistoricoFactory>.Init()
                                               .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                               .SetarSituacaoMovimentacao(documento.Situacao)
                                               .SetarObservacao(string.Format("{0} - {1}", retorno.CodigoStatus,
                                                                              retorno.Motivo))
                                               .RejeicaoEvento(true)
                                               .Criar());
        }

        /// <summary>
        /// The two status codes for which a cancellation event counts as registered, leaving the
        /// document's history unchanged.
        /// </summary>
        private bool EhEventoRegistrado(int codigoStatusSefaz)
        {
            return codigoStatusSefaz == 135 ||
                   codigoStatusSefaz == 155;
        }

        /// <summary>
        /// Configures for the single document, then asks the strategy service for its status;
        /// configuration errors are rethrown with the usual prefix.
        /// </summary>
        public virtual IRetornoConsultaSituacaoFacade ConsultarSituacao(IDocumentoFiscalEletronico documento,
                                                                        IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                this.Iniciar(new List<IDocumentoFiscalEletronico> { documento }, usuarioIdentity);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message,
                                    ex);
            }

            return (IRetornoConsultaSituacaoFacade)this.DocumentoEletronicoNFeStrategyService.ConsultarSituacao(documento);
        }

        /// <summary>
        /// Status query by access key when there is no document, using the IBGE code and CNPJ to
        /// configure the strategy service.
        /// </summary>
        public virtual IRetornoConsultaSituacaoFacade ConsultarSituacao(string chaveAcesso, int codigoIbge,
                                                                        string cnpj, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                this.Iniciar(chaveAcesso, codigoIbge, cnpj, usuarioIdentity);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message,
                                    ex);
            }

            return (IRetornoConsultaSituacaoFacade)this.DocumentoEletronicoNFeStrategyService.ConsultarSituacao(chaveAcesso);
        }
    }
}
