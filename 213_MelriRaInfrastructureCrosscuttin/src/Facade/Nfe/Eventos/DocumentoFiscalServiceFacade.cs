/*
 * Wraps the NF-e and CT-e webservice classes behind one facade. Most public methods build a
 * request object from the shared ConfiguracaoNfe and the caller's facade data, pass it to a
 * service class, call EnviarXml and then ObterRetorno, and copy the answer into a small result
 * facade. Status queries, lot submission, cancellation, correction letters, payment events, number
 * inutilization, recipient manifestation and document distribution all take that path. Another
 * group only signs, validates and serializes requests into envelope strings and writes them to
 * disk, leaving transport to the caller; ProcessarRetornoInutilizacao later finds the saved
 * inutilization request by its identifier. Every method reads one Configuracao instance, and the
 * two CT-e disagreement methods call SetarCodigoUfEmitente on it, so that change stays in effect
 * for later calls.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    using NotaFiscalEletronica.Enums;
    using NotaFiscalEletronica.Services.Webservices;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.SituacaoNotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Validacoes;
    using MelriRa.Infrastructure.Crosscutting.DFe.Util;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentosResumidos;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Util;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
    using MelriRa.Infrastructure.Crosscutting.Function;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
    using CteDistribuicao = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe;
    using CteEventos = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos;
    using InfProt = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal.InfProt;
    using CteServicos = MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos;
    using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes;
    using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums;

#pragma warning disable 1591
    /// <summary>
    /// Between calls it holds only the configuration and one file generator. Each public method
    /// builds fresh request and service objects, so calls depend on each other only through changes
    /// made to Configuracao.
    /// </summary>
    public class DocumentoFiscalServiceFacade : IDocumentoFiscalServiceFacade
    {
        /// <summary>
        /// cStat compared against the event answer in EnviarManifestacaoDestinatario; only this
        /// code triggers a resend with a higher sequence number.
        /// </summary>
        private const int DuplicidadeDeEvento = 573;
        /// <summary>
        /// Upper bound on nSeqEvento for that resend: with the value 2, a conclusive manifestation
        /// is sent at most twice, first with sequence 1 and then with 2.
        /// </summary>
        private const int SequenciaMaximaManifestacaoConclusiva = 2;
        /// <summary>
        /// Fixed cOrgao for recipient manifestation events, used instead of the emitter's state
        /// code that the other NF-e events carry.
        /// </summary>
        private const int CodigoOrgaoAmbienteNacional = 91;

        /// <summary>
        /// Built once from the raw CpfCnpjEmitente. GerarXmlEnvioLoteAssinado and
        /// GerarXmlCancelamentoAssinado build a local generator instead, from the value with
        /// RemoveCaracteresAlfanumerico applied.
        /// </summary>
        private readonly GeradorArquivos _geradorArquivos;

        public DocumentoFiscalServiceFacade(IConfiguracaoFacade configuracao)
        {
            // The configuration is resolved once here. Every later request reads environment,
            // state code, CPF/CNPJ and certificate from this object rather than asking the facade
            // again.
            Configuracao = configuracao.Obter<MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.ConfiguracaoNfe>();
            // The facade itself stays reachable, so callers can get at the same configuration
            // source this instance was built from.
            ConfiguracaoFacade = configuracao;
            _geradorArquivos = new GeradorArquivos(Configuracao.CpfCnpjEmitente);
        }

        /// <summary>
        /// Protected with a setter, so a subclass can replace the configuration; _geradorArquivos
        /// keeps the CPF/CNPJ read at construction and is not rebuilt.
        /// </summary>
        protected MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes.ConfiguracaoNfe Configuracao { get; set; }

        public IConfiguracaoFacade ConfiguracaoFacade { get; protected set; }

        /// <summary>
        /// Turns the status query into a three-line text: the reason text, the average time, and
        /// the certificate validity message, each followed by Environment.NewLine.
        /// </summary>
        public string ConsultarSituacaoServico()
        {
            // The full answer is needed only for xMotivo and tMed; the validity message comes from
            // Configuracao, not from the service.
            var retConsStatServ = ConsultarStatusServico();

            // Singular only for exactly 1: tMed 1 gives "1 segundo", while tMed 0 or 3 give "0
            // segundos" and "3 segundos".
            var segundo = retConsStatServ.tMed == 1 ? "segundo" : "segundos";
            // Placeholder {1} is the first line break, so the status text and the average time
            // land on separate lines; {4} and {6} break after the time and after the validity
            // message.
            return string.Format("Status: {0} {1}" +
                                 "Tempo Médio: {2} {3}{4}{5}{6}",
                retConsStatServ.xMotivo,
                Environment.NewLine,
                retConsStatServ.tMed,
                segundo,
                Environment.NewLine,
                Configuracao.CertificadoDigital.MensagemValidade,
                Environment.NewLine);
        }

        /// <summary>
        /// Used by the public status text and by every method that needs the server's receipt time
        /// or a status call before sending. It builds the request from the emitter's state code and
        /// environment only.
        /// </summary>
        private RetConsStatServ ConsultarStatusServico()
        {
            var consStatusServico = new ConsStatServ
            {
                cUF = Configuracao.CodigoUfEmitente,
                tpAmb = (int)Configuracao.TipoAmbiente
            };

            var consultaSituacao = new ConsultaStatusService(Configuracao, consStatusServico);

            // EnviarXml must run before ObterRetorno; every service object in this class is used
            // in the same send-then-read order.
            consultaSituacao.EnviarXml();

            return consultaSituacao.ObterRetorno();
        }

        /// <summary>
        /// Unlike EnviarLoteSincrono, returns only the lot-level answer. The receipt number in it
        /// is what ConsultarSituacaoLote takes to fetch the per-document protocols.
        /// </summary>
        public ILoteRetornoFacade EnviarLote(IList<IDocumentoFiscalBaseFacade> documentosFiscais, long idLote)
        {
            var enviNFe = new EnviNFe
            {
                IdLote = idLote
            };

            // Each facade is unwrapped to its NFe with Obter<NFe>; the order of the input list is
            // the order in which the notes are added to the lot.
            foreach (var documentoFiscal in documentosFiscais)
            {
                enviNFe.AdicionarNFe(documentoFiscal.Obter<NFe>());
            }

            var envioLoteNfeService = new EnvioLoteNfeService(Configuracao, enviNFe, ServicoNFe.EnviarLoteNFe);

            // Checked after the service is built but before EnviarXml, so when it returns true
            // nothing is sent and the caller gets a plain Exception with no message.
            if (AmbienteTeste.SimularErroAntesEnvioXml())
            {
                throw new Exception();
            }

            envioLoteNfeService.EnviarXml();

            var ret = envioLoteNfeService.ObterRetorno();

            var cStat = ret.cStat;
            var xMotivo = ret.xMotivo;
            DateTime dhRecbto = ret.dhRecbto;
            // With no infRec in the answer, the receipt and the average time both become 0, so the
            // caller gets 0 rather than null.
            long recibo = ret.infRec?.nRec ?? 0;
            int tempoMedio = ret.infRec?.tMed ?? 0;
            int tipoDeAmbiente = ret.tpAmb;
            // Only the first protocol's message is carried; with no protocols, or a first one
            // without infProt, it stays null.
            var mensagemSefaz = ret.protNFe?.FirstOrDefault()?.infProt?.MensagemSefaz;

            return new LoteRetornoFacade(cStat, xMotivo, dhRecbto, recibo, tempoMedio, tipoDeAmbiente, mensagemSefaz);
        }

        /// <summary>
        /// Looks up a lot by the receipt number from EnviarLote. Unlike most requests here, the
        /// environment comes from the caller's facade, not from Configuracao.
        /// </summary>
        public IReciboRetornoFacade ConsultarSituacaoLote(IConsultaSituacaoLoteFacade consultaSituacaoLoteFacade)
        {
            var consReciNFe = new ConsReciNFe
            {
                tpAmb = consultaSituacaoLoteFacade.TipoAmbiente,
                nRec = consultaSituacaoLoteFacade.NumeroReciboLote
            };

            var consultaSituacaoLoteService = new ConsultaSituacaoLoteNfeService(Configuracao, consReciNFe);

            consultaSituacaoLoteService.EnviarXml();

            var retConsReciNFe = consultaSituacaoLoteService.ObterRetorno();

            // Lot-level fields are copied first; the per-note protocols are attached to this
            // object in the loop below.
            var reciboRetorno = new ReciboRetornoFacade(retConsReciNFe.cStat, retConsReciNFe.xMotivo, retConsReciNFe.dhRecbto, retConsReciNFe.nRec, retConsReciNFe.tpAmb);

            // One protocol facade per returned protNFe. Each also gets, beside chNFe, the key that
            // ObterChaveAcessoCorreta finds in that protocol's reason text.
            foreach (var protNFe in retConsReciNFe.ProtNFe)
            {
                var protocoloRecebimentoNFeFacade = new ProtocoloRecebimentoNFeFacade(protNFe.infProt.cStat, protNFe.infProt.xMotivo, protNFe.infProt.dhRecbto, protNFe.infProt.chNFe, protNFe.infProt.nProt, protNFe.infProt.MensagemSefaz, ObterChaveAcessoCorreta(protNFe.infProt.xMotivo));
                reciboRetorno.AdicionarProtocoloRecebimentoNFeFacade(protocoloRecebimentoNFeFacade);
            }

            return reciboRetorno;
        }

        /// <summary>
        /// Scans a reason text for a key. The text is split on '[' and every piece containing
        /// "chnfe" in any case goes to ExtrairChaveDfe, with the last matching piece winning. For
        /// "Rejeicao [chNFe:K] fim" the pieces are "Rejeicao " and "chNFe:K] fim", and the second
        /// is the one extracted. Returns an empty string when no piece matches; a null text throws
        /// at Split.
        /// </summary>
        private static string ObterChaveAcessoCorreta(string xMotivo)
        {
            var arrayXMotivo = xMotivo.Split('[');

            var chaveAcesso = string.Empty;

            foreach (var mensagem in arrayXMotivo)
            {
                // ToLower makes the match case-insensitive, so "chNFe", "CHNFE" and "chnfe" all
                // qualify.
                if (!mensagem.ToLower().Contains("chnfe"))
                {
                    continue;
                }

                // There is no break here, so a later matching piece overwrites the key taken from
                // an earlier one.
                chaveAcesso = mensagem.ExtrairChaveDfe();
            }

            return chaveAcesso;
        }

        /// <summary>
        /// Synchronous variant: the same lot goes through EnvioLoteSincronoNfeService, whose answer
        /// already lists per-document protocols. The result therefore has the same shape as
        /// ConsultarSituacaoLote's.
        /// </summary>
        public IReciboRetornoFacade EnviarLoteSincrono(IList<IDocumentoFiscalBaseFacade> documentosFiscais, long idLote)
        {
            var enviNFe = new EnviNFe
            {
                IdLote = idLote
            };

            foreach (var documentoFiscal in documentosFiscais)
            {
                enviNFe.AdicionarNFe(documentoFiscal.Obter<NFe>());
            }

            // Same lot building and same simulated-failure check as EnviarLote; only the service
            // class and the shape of its answer differ.
            var envioLoteNfeService = new EnvioLoteSincronoNfeService(Configuracao, enviNFe, ServicoNFe.EnviarLoteNFe);

            if (AmbienteTeste.SimularErroAntesEnvioXml())
            {
                throw new Exception();
            }

            envioLoteNfeService.EnviarXml();

            var retorno = envioLoteNfeService.ObterRetorno();

            // The environment comes from Configuracao here, not from the answer as in
            // ConsultarSituacaoLote.
            var reciboRetorno = new ReciboRetornoFacade(retorno.CodigoStatus, retorno.Motivo, retorno.DataHoraRecebimento,
                                                                    retorno.NumeroRecibo, Configuracao.TipoAmbiente.ToInt());

            foreach (var protocoloRecebimentoNFe in retorno.ProtocolosNFe)
            {
                reciboRetorno.AdicionarProtocoloRecebimentoNFeFacade(new ProtocoloRecebimentoNFeFacade
                                                                        (protocoloRecebimentoNFe.infProt.cStat,
                                                                        protocoloRecebimentoNFe.infProt.xMotivo,
                                                                        protocoloRecebimentoNFe.infProt.dhRecbto,
                                                                        protocoloRecebimentoNFe.infProt.chNFe,
                                                                        protocoloRecebimentoNFe.infProt.nProt,
                                                                        protocoloRecebimentoNFe.infProt.MensagemSefaz,
                                                                        ObterChaveAcessoCorreta(protocoloRecebimentoNFe.infProt.xMotivo)));
            }

            return reciboRetorno;
        }

        /// <summary>
        /// Queries one access key and returns its current status together with every protocol and
        /// every registered event that the answer lists.
        /// </summary>
        public IRetornoConsultaSituacaoFacade ConsultarSituacao(string chaveAcesso)
        {
            var consSitNFe = new ConsSitNFe
            {
                tpAmb = (int)Configuracao.TipoAmbiente,
                cUF = Configuracao.CodigoUfEmitente,
                chNFe = chaveAcesso,
            };

            var consultaSituacaoService = new ConsultaSituacaoService(Configuracao, consSitNFe);

            consultaSituacaoService.EnviarXml();

            var retConsSitNFe = consultaSituacaoService.ObterRetorno();
            
            var retornoConsultaSituacaoFacade = new RetornoConsultaSituacaoFacade(retConsSitNFe.cStat, retConsSitNFe.xMotivo);

            foreach (var protNFe in retConsSitNFe.ProtNFe)
            {
                retornoConsultaSituacaoFacade.AdicionarProtocoloConsultaSituacaoNfeFacade(new ProtocoloConsultaSituacaoNFeFacade(protNFe.infProt.cStat, protNFe.infProt.xMotivo, protNFe.infProt.nProt.IsEmptyUseNull()));
            }

            // Events from this query have no local XML files, so both file-name arguments are
            // empty strings.
            foreach (var retEventoNfe in retConsSitNFe.procEventoNFe)
            {
                var infEventoRetorno = retEventoNfe.retEvento.infEvento;

                retornoConsultaSituacaoFacade.AdicionarRetornoEnvioEventoFacade(new RetornoEnvioEventoFacade
                                                       (infEventoRetorno.cStat,
                                                        infEventoRetorno.xMotivo,
                                                        infEventoRetorno.tbAmb,
                                                        infEventoRetorno.chNFe,
                                                        infEventoRetorno.nProt,
                                                        infEventoRetorno.dhRegEvento,
                                                        string.Empty,
                                                        string.Empty));
            }
            
            return retornoConsultaSituacaoFacade;
        }

        /// <summary>
        /// Builds a cancellation event, sends it, and returns the event answer together with the
        /// names of the last request and answer XML files the service wrote. Among the event
        /// methods here, only this one reports those names.
        /// </summary>
        public IRetornoEnvioEventoFacade CancelarDocumento(ICancelaDocumentoFacade cancelaDocumentoFacade)
        {
            var envEvento = CriarEventoCancelamento(cancelaDocumentoFacade, Convert.ToInt32(EventosNfe.Cancelamento));

            var service = new EnvioEventoService(Configuracao, envEvento);

            service.EnviarXml();

            var retorno = service.ObterRetorno();
            
            // When the answer has no retEvento or no infEvento, status, reason and environment
            // fall back to the lot-level fields. Key, protocol and registration time are then
            // null.
            var infEventoRetorno = retorno.retEvento?.infEvento;
            // Read after the send and the read, so they refer to this exchange.
            var nomeArquivoXmlEnvio = service.ObterUltimoArquivoXmlEnvio();
            var nomeArquivoXmlRetorno = service.ObterUltimoArquivoXmlRetorno();

            return new RetornoEnvioEventoFacade
                                    (infEventoRetorno?.cStat ?? retorno.cStat,
                                    infEventoRetorno?.xMotivo ?? retorno.xMotivo,
                                    infEventoRetorno?.tbAmb ?? retorno.tpAmb,
                                    infEventoRetorno?.chNFe,
                                    infEventoRetorno?.nProt,
                                    infEventoRetorno?.dhRegEvento,
                                    nomeArquivoXmlEnvio,
                                    nomeArquivoXmlRetorno);
        }

        /// <summary>
        /// Cancellation that references a substitute document. The status service is queried first
        /// and its answer is discarded, so a failing status call stops the cancellation before
        /// anything is built or sent.
        /// </summary>
        public IRetornoEnvioEventoFacade CancelarDocumentoPorSubstituicao(ICancelaDocumentoFacade cancelaDocumentoFacade)
        {
            ConsultarStatusServico();

            var eventoCancelamento = CriarEventoCancelamento(cancelaDocumentoFacade, Convert.ToInt32(EventosNfe.CancelamentoPorSubstituicao));

            // Runs after CriarEventoCancelamento, so these fields are added to the finished event.
            // The lambda receives the facade as CancelamentoDocumentoSubstituicaoFacade and sets
            // the author organ to the emitter's state code, the author type to "1", the version to
            // the InformacoesSistema release, and chNFeRef to the substitute key.
            cancelaDocumentoFacade.ToDo<CancelamentoDocumentoSubstituicaoFacade>(facade =>
            {
                eventoCancelamento.evento.infEvento.detEvento.cOrgaoAutor = Configuracao.CodigoUfEmitente.ToString();
                eventoCancelamento.evento.infEvento.detEvento.tpAutor = "1";
                eventoCancelamento.evento.infEvento.detEvento.verAplic = InformacoesSistema.ObterReleaseSistema();
                eventoCancelamento.evento.infEvento.detEvento.chNFeRef = facade.ChaveSubstituta;
            });

            var service = new EnvioEventoService(Configuracao, eventoCancelamento);

            service.EnviarXml();

            var retorno = service.ObterRetorno();

            var infEventoRetorno = retorno.retEvento?.infEvento;

            return new RetornoEnvioEventoFacade
                                    (infEventoRetorno?.cStat ?? retorno.cStat,
                                    infEventoRetorno?.xMotivo ?? retorno.xMotivo,
                                    infEventoRetorno?.tbAmb ?? retorno.tpAmb,
                                    infEventoRetorno?.chNFe,
                                    infEventoRetorno?.nProt,
                                    infEventoRetorno?.dhRegEvento,
                                    string.Empty,
                                    string.Empty);
        }

        /// <summary>
        /// Shared builder for both cancellation types: sequence fixed at 1, event time from the
        /// local clock, and the caller's lot id, key, protocol and justification copied in. The
        /// event type is the only part that differs between callers.
        /// </summary>
        private EnvEvento CriarEventoCancelamento(ICancelaDocumentoFacade cancelaDocumentoFacade, int eventoCancelamentoNfe)
        {
            // Only idLote is set on creation. evento, infEvento and detEvento are written below
            // without being created, so a new EnvEvento must already hold them.
            var envEvento = new EnvEvento { idLote = cancelaDocumentoFacade.IdLoteCancelamento };

            envEvento.evento.infEvento.cOrgao = Configuracao.CodigoUfEmitente;
            envEvento.evento.infEvento.tbAmb = (int)Configuracao.TipoAmbiente;
            // Chooses CPF or CNPJ by length: 11 characters after RemoveCaracteresAlfanumerico go
            // to CPF, and any other length goes to CNPJ. The same test recurs in every event and
            // distribution request below.
            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                envEvento.evento.infEvento.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
            }
            else
            {
                envEvento.evento.infEvento.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
            }
            envEvento.evento.infEvento.chNFe = cancelaDocumentoFacade.ChaveAcesso;
            // Local clock time, unlike the correction letter and the NF-e manifestation, which use
            // the status service's receipt time.
            envEvento.evento.infEvento.dhEvento = DateTime.Now;
            envEvento.evento.infEvento.tpEvento = eventoCancelamentoNfe;
            // Fixed at 1, so every cancellation of a key is sent with the same sequence number.
            envEvento.evento.infEvento.nSeqEvento = 1;
            envEvento.evento.infEvento.detEvento.nProt = cancelaDocumentoFacade.NumeroProtocolo;
            envEvento.evento.infEvento.detEvento.xJust = cancelaDocumentoFacade.Justificativa;
            return envEvento;
        }

        /// <summary>
        /// Builds and sends an event of type EntregaNaoConcretizadaComPagamentoEletronico, filling
        /// detPag field by field from the facade. Unlike cancellation, the sequence number comes
        /// from the caller, who must number repeated events for one key.
        /// </summary>
        public IRetornoEnvioEventoFacade CriarEconf(IEconfFacade econfFacade)
        {
            var envEvento = new EnvEvento { idLote = econfFacade.IdLoteEconf };

            envEvento.evento.infEvento.cOrgao = Configuracao.CodigoUfEmitente;
            envEvento.evento.infEvento.tbAmb = (int)Configuracao.TipoAmbiente;

            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                envEvento.evento.infEvento.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
            }
            else
            {
                envEvento.evento.infEvento.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
            }
            envEvento.evento.infEvento.chNFe = econfFacade.ChaveAcesso;
            envEvento.evento.infEvento.dhEvento = DateTime.Now;
            envEvento.evento.infEvento.tpEvento = Convert.ToInt32(EventosNfe.EntregaNaoConcretizadaComPagamentoEletronico);
            envEvento.evento.infEvento.nSeqEvento = econfFacade.SequenciaEvento;
            envEvento.evento.infEvento.detEvento.verAplic = InformacoesSistema.ObterReleaseSistema();
            envEvento.evento.infEvento.detEvento.detPag = new DetPagEnv
            {
                indPag = econfFacade.IndicadorPagamento,
                tPag = econfFacade.TipoPagamento,
                xPag = econfFacade.DescricaoPagamento,
                vPag = econfFacade.ValorPagamento,
                dPag = econfFacade.DataPagamento,
                CNPJPag = econfFacade.CnpjEstabelecimentoProcessaPagamento,
                UFPag = econfFacade.UfEstabelecimentoProcessaPagamento,
                CNPJIF = econfFacade.CnpjAdministradoraCartao,
                tBand = econfFacade.TipoBandeira,
                cAut = econfFacade.CodigoAutorizacao,
                CNPJReceb = econfFacade.CnpjEstabelecimentoBeneficiarioPagamento,
                UFReceb = econfFacade.UfEstabelecimentoBeneficiarioPagamento,
            };

            var service = new EnvioEventoService(Configuracao, envEvento);

            service.EnviarXml();

            var retorno = service.ObterRetorno();

            var infEventoRetorno = retorno.retEvento?.infEvento;

            return new RetornoEnvioEventoFacade
            (infEventoRetorno?.cStat ?? retorno.cStat,
            infEventoRetorno?.xMotivo ?? retorno.xMotivo,
            infEventoRetorno?.tbAmb ?? retorno.tpAmb,
            infEventoRetorno?.chNFe,
            infEventoRetorno?.nProt,
            infEventoRetorno?.dhRegEvento,
            string.Empty,
            string.Empty);
        }

        /// <summary>
        /// Cancels such an event with the same header fields and the matching cancellation type,
        /// carrying the original event's protocol in nProtEvento instead of payment details.
        /// </summary>
        public IRetornoEnvioEventoFacade CriarEconfCancelamento(IEconfFacade econfFacade)
        {
            var envEvento = new EnvEvento { idLote = econfFacade.IdLoteEconf };

            envEvento.evento.infEvento.cOrgao = Configuracao.CodigoUfEmitente;
            envEvento.evento.infEvento.tbAmb = (int)Configuracao.TipoAmbiente;

            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                envEvento.evento.infEvento.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
            }
            else
            {
                envEvento.evento.infEvento.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
            }
            envEvento.evento.infEvento.chNFe = econfFacade.ChaveAcesso;
            envEvento.evento.infEvento.dhEvento = DateTime.Now;
            envEvento.evento.infEvento.tpEvento = Convert.ToInt32(EventosNfe.EntregaNaoConcretizadaComPagamentoEletronicoCancelamento);
            envEvento.evento.infEvento.nSeqEvento = econfFacade.SequenciaEvento;
            envEvento.evento.infEvento.detEvento.verAplic = InformacoesSistema.ObterReleaseSistema();
            envEvento.evento.infEvento.detEvento.nProtEvento = econfFacade.ProtocoloEventoOrigem;

            var service = new EnvioEventoService(Configuracao, envEvento);

            service.EnviarXml();

            var retorno = service.ObterRetorno();

            var infEventoRetorno = retorno.retEvento?.infEvento;

            return new RetornoEnvioEventoFacade
            (infEventoRetorno?.cStat ?? retorno.cStat,
            infEventoRetorno?.xMotivo ?? retorno.xMotivo,
            infEventoRetorno?.tbAmb ?? retorno.tpAmb,
            infEventoRetorno?.chNFe,
            infEventoRetorno?.nProt,
            infEventoRetorno?.dhRegEvento,
            string.Empty,
            string.Empty);
        }

        /// <summary>
        /// Sends an inutilization request for a numbering range directly, whereas
        /// GerarXmlInutilizacaoAssinado only prepares a signed envelope. The CNPJ comes from the
        /// caller's facade, with RemoveCaracteresAlfanumerico applied, not from the configuration.
        /// </summary>
        public IInutilizacaoRetornoFacade InutilizarNumeracao(IInutilizacaoFacade inutilizacaoFacade)
        {
            // InfInut = { ... } without new sets properties on the instance InutNFe already holds;
            // it does not create a new one.
            var inutNfe = new InutNFe
            {
                InfInut =
                {
                    tpAmb = (int)Configuracao.TipoAmbiente,
                    cUF = Configuracao.CodigoUfEmitente,
                    ano = inutilizacaoFacade.Ano,
                    CNPJ = inutilizacaoFacade.Cnpj.RemoveCaracteresAlfanumerico(),
                    mod = inutilizacaoFacade.Modelo,
                    serie = inutilizacaoFacade.Serie,
                    nNFIni = inutilizacaoFacade.NumeroInicial,
                    nNFFin = inutilizacaoFacade.NumeroFinal,
                    xJust = inutilizacaoFacade.Justificativa
                }
            };

            // Created through the Criar factory rather than a constructor, unlike the other
            // services here.
            var inutilizacaoService = InutilizaNumeracaoNfeService.Criar(Configuracao, inutNfe);

            inutilizacaoService.EnviarXml();

            var retorno = inutilizacaoService.ObterRetorno();

            return new InutilizacaoRetornoFacade(retorno.InfInut.cStat, retorno.InfInut.xMotivo, retorno.InfInut.nProt, retorno.InfInut.dhRecbto);
        }

        /// <summary>
        /// Correction letter. The status service is queried first because its receipt time, not the
        /// local clock, becomes the event time.
        /// </summary>
        public IRetornoEnvioEventoFacade EnviarCartaCorrecao(ICartaCorrecaoFacade cartaCorrecaoFacade)
        {
            #region Consulta Status
            var retConsStatServ = ConsultarStatusServico();

            #endregion

            var envEvento = new EnvEvento { idLote = cartaCorrecaoFacade.IdLoteCce };

            envEvento.evento.infEvento.cOrgao = Configuracao.CodigoUfEmitente;
            envEvento.evento.infEvento.tbAmb = (int)Configuracao.TipoAmbiente;
            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                envEvento.evento.infEvento.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
            }
            else
            {
                envEvento.evento.infEvento.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
            }
            envEvento.evento.infEvento.chNFe = cartaCorrecaoFacade.ChaveAcesso;
            envEvento.evento.infEvento.dhEvento = retConsStatServ.dhRecbto;
            envEvento.evento.infEvento.tpEvento = Convert.ToInt32(EventosNfe.CartaCorrecao);
            // The sequence comes from the caller, so each new correction for the same key needs
            // the next number.
            envEvento.evento.infEvento.nSeqEvento = cartaCorrecaoFacade.Sequencia;
            envEvento.evento.infEvento.detEvento.xCorrecao = cartaCorrecaoFacade.MensagemCorrecao;

            var envioEventoService = new EnvioEventoService(Configuracao, envEvento);

            envioEventoService.EnviarXml();

            var retorno = envioEventoService.ObterRetorno();

            // The environment is always the lot-level tpAmb here, while the cancellation methods
            // prefer the event's tbAmb.
            return new RetornoEnvioEventoFacade
                (retorno.retEvento?.infEvento.cStat ?? retorno.cStat,
                 retorno.retEvento?.infEvento.xMotivo ?? retorno.xMotivo,
                 retorno.tpAmb,
                 retorno.retEvento?.infEvento.chNFe,
                 retorno.retEvento?.infEvento.nProt,
                 retorno.retEvento?.infEvento.dhRegEvento,
                 string.Empty,
                 string.Empty);
        }

        /// <summary>
        /// Pages through the distribution service from the caller's last NSU until the service
        /// reports no more pages. It collects every decoded document and returns only the NF-e
        /// summaries, together with the NSU to resume from on the next call.
        /// </summary>
        public IConsultaDocumentoRetornoFacade ConsultarDocumentos(IConsultaDocumentoFacade consultaDocumentoFacade)
        {
            IEnumerable<string> listaDocumentos = Enumerable.Empty<string>();

            // maxNsu holds the NSU the next request starts from, and ultNsu holds the highest one
            // the service reported. Starting ultNsu at -1 makes the loop run at least once for any
            // non-negative UltimoNsu.
            var maxNsu = consultaDocumentoFacade.UltimoNsu;
            long ultNsu = -1;
            // Every page's NSU values and every decoded document are written through this logger,
            // with the "--MANIFESTAÇÃO" prefix.
            var logger = new GerarLog();
            logger.GravarLog(string.Format("--MANIFESTAÇÃO: Sequência último NSU: {0}", maxNsu));
            // Trace: UltimoNsu is 100 and the service answers ultNSU 150 and maxNSU 200, so the
            // next request starts at 150. The next answer gives 200 and 200, the values match, and
            // 200 is returned. A value that fails to parse becomes 0.
            while (ultNsu != maxNsu)
            {
                var distDfeInt = new DistDFeInt
                {
                    tpAmb = (int)Configuracao.TipoAmbiente,
                    cUFAutor = Configuracao.CodigoUfEmitente,
                    distNSU = new DistNSU
                    {
                        ultNSU = maxNsu.ToString(CultureInfo.InvariantCulture).PreencherComCaractereEsquerda(15, '0')
                    }
                };

                if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
                {
                    distDfeInt.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
                }
                else
                {
                    distDfeInt.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
                }

                var distribuirInformacoesDfeService = new DistribuirInformacoesDfeService(Configuracao, distDfeInt);

                distribuirInformacoesDfeService.EnviarXml();
                logger.GravarLog("--MANIFESTAÇÃO: Enviou XML");

                var retorno = distribuirInformacoesDfeService.ObterRetorno();

                // A page without loteDistDFeInt adds no documents but still advances the NSU
                // values below.
                if (retorno.loteDistDFeInt.IsNotNull())
                {
                    // Concat and Select are deferred, so nothing is decoded here. Each later
                    // enumeration (Any, the logging loop and the final query) decodes every
                    // document again.
                    listaDocumentos = listaDocumentos
                        .Concat(retorno.loteDistDFeInt.docZip.Select(d => d.docZip.DecodificarBase64CompactoGzipParaString()));
                }

                // The answer's ultNSU goes to maxNsu and its maxNSU goes to ultNsu, so the next
                // request continues from the last NSU returned.
                long.TryParse(retorno.ultNSU, out maxNsu);
                logger.GravarLog(string.Format("--MANIFESTAÇÃO: out ultimoNsu {0}", maxNsu));
                long.TryParse(retorno.maxNSU, out ultNsu);
                logger.GravarLog(string.Format("--MANIFESTAÇÃO: out maximoNsu {0}", ultNsu));
            }

            // Any() enumerates the deferred chain once, only to log the empty case.
            if (!listaDocumentos.Any())
            {
                logger.GravarLog("--MANIFESTAÇÃO: Sem documentos");
            }
            foreach (var documento in listaDocumentos)
            {
                logger.GravarLog(string.Format("--MANIFESTAÇÃO: {0}", documento));
            }

            // Only non-empty documents containing "<resNFe" are deserialized into summaries. Other
            // documents in the lot are logged above but dropped here.
            var documentosResultado = listaDocumentos
                .Where(documento => !string.IsNullOrEmpty(documento))
                .Where(documento => documento.Contains("<resNFe"))
                .Select(documento => (ResNFe)documento.StringXmlToObject(typeof(ResNFe)))
                .Select(resNFe => new ResumoDocumentoFacade(resNFe.chNFe, resNFe.CNPJ, resNFe.CPF, resNFe.xNome, resNFe.IE, resNFe.dhEmi, resNFe.vNF, resNFe.dhRecbto, resNFe.nProt, resNFe.tpNF))
                .Cast<IResumoDocumentoFacade>().ToList();

            // maxNsu now equals the last ultNSU read, which is the value to pass as UltimoNsu on
            // the next call.
            return new ConsultaDocumentoRetornoFacade(maxNsu, documentosResultado);
        }

        /// <summary>
        /// Same paging loop as ConsultarDocumentos, using the CT-e distribution classes and
        /// service. The result keeps only documents containing "&lt;cteProc" and maps each full
        /// processed CT-e.
        /// </summary>
        public IConsultaDocumentoRetornoCteFacade ConsultarDocumentosCte(IConsultaDocumentoFacade consultaDocumentoFacade)
        {
            IEnumerable<string> listaDocumentos = Enumerable.Empty<string>();

            var maxNsu = consultaDocumentoFacade.UltimoNsu;
            long ultNsu = -1;
            var logger = new GerarLog();
            logger.GravarLog(string.Format("--MANIFESTAÇÃO: Sequência último NSU: {0}", maxNsu));
            // The NSU handling matches ConsultarDocumentos: the answer's ultNSU becomes the next
            // starting point, and the loop ends when it equals maxNSU.
            while (ultNsu != maxNsu)
            {
                var distDfeInt = new CteDistribuicao.DistDFeInt
                {
                    tpAmb = (int)Configuracao.TipoAmbiente,
                    cUFAutor = Configuracao.CodigoUfEmitente,
                    distNSU = new CteDistribuicao.DistNSU
                    {
                        ultNSU = maxNsu.ToString(CultureInfo.InvariantCulture).PreencherComCaractereEsquerda(15, '0')
                    }
                };

                if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
                {
                    distDfeInt.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
                }
                else
                {
                    distDfeInt.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
                }

                var distribuirInformacoesDfeService = new CteServicos.DistribuirInformacoesDfeService(Configuracao, distDfeInt);

                distribuirInformacoesDfeService.EnviarXml();
                logger.GravarLog("--MANIFESTAÇÃO: Enviou XML");

                var retorno = distribuirInformacoesDfeService.ObterRetorno();

                if (retorno.loteDistDFeInt.IsNotNull())
                {
                    listaDocumentos = listaDocumentos
                        .Concat(retorno.loteDistDFeInt.docZip.Select(d => d.docZip.DecodificarBase64CompactoGzipParaString()));
                }

                long.TryParse(retorno.ultNSU, out maxNsu);
                logger.GravarLog(string.Format("--MANIFESTAÇÃO: out ultimoNsu {0}", maxNsu));
                long.TryParse(retorno.maxNSU, out ultNsu);
                logger.GravarLog(string.Format("--MANIFESTAÇÃO: out maximoNsu {0}", ultNsu));
            }

            if (!listaDocumentos.Any())
            {
                logger.GravarLog("--MANIFESTAÇÃO: Sem documentos");
            }
            foreach (var documento in listaDocumentos)
            {
                logger.GravarLog(string.Format("--MANIFESTAÇÃO: {0}", documento));
            }

            // Each kept document is deserialized to CTeProc, and its key is extracted from the
            // InfCte Id. The whole object is serialized back to a UTF-8 XML string as the last
            // argument, so the caller gets the document alongside the summary.
            var documentosResultado = listaDocumentos
                .Where(documento => !string.IsNullOrEmpty(documento))
                .Where(documento => documento.Contains("<cteProc"))
                .Select(documento => (CTeProc) documento.StringXmlToObject(typeof (CTeProc)))
                .Select(cteProc => new ResumoDocumentoCteFacade
                (
                        cteProc.CTe.InfCte.Id.ExtrairChaveDfe(),
                        cteProc.CTe.InfCte.Emit.Cnpj,
                        cteProc.CTe.InfCte.Emit.Nome,
                        cteProc.CTe.InfCte.Emit.Ie,
                        cteProc.CTe.InfCte.Ide.DataHoraEmissao,
                        cteProc.CTe.InfCte.VPrest.ValorTotalPrestacao,
                        cteProc.protCTe.InfProt.dhRecbto,
                        cteProc.protCTe.InfProt.nProt,
                        cteProc.ObjetoEmXmlString(Encoding.UTF8)
                    )
                ).Cast<IResumoDocumentoCteFacade>().ToList();

            return new ConsultaDocumentoRetornoCteFacade(maxNsu, documentosResultado);
        }

        /// <summary>
        /// Sends a recipient manifestation. The status service is queried first, and its receipt
        /// time is reused as the event time for every attempt.
        /// </summary>
        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatario(
            IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade)
        {
            var retStatus = ConsultarStatusServico();

            var sequenciaEvento = 1;
            var retorno = EnviarEventoManifestacaoDestinatario(manifestacaoDestinatarioFacade, retStatus.dhRecbto, sequenciaEvento);
            // Resends only while all three hold: cStat equals DuplicidadeDeEvento, the sequence is
            // below SequenciaMaximaManifestacaoConclusiva, and the event type is conclusive.
            // Trace: a confirmation answered with 573 at sequence 1 is resent with sequence 2.
            // Whatever the second answer is, 2 < 2 fails and the loop stops. A non-conclusive type
            // is sent once.
            while ((ObterCodigoStatusEvento(retorno) == DuplicidadeDeEvento) && (sequenciaEvento < SequenciaMaximaManifestacaoConclusiva) && (EventoDeManifestacaoConclusiva(manifestacaoDestinatarioFacade.CodigoTipoEvento)))
            {
                sequenciaEvento++;
                retorno = EnviarEventoManifestacaoDestinatario(manifestacaoDestinatarioFacade, retStatus.dhRecbto, sequenciaEvento);
            }

            var infEventoRetorno = retorno.retEvento?.infEvento;

            // Without an infEvento, the registration time falls back to the local clock, and the
            // event type and protocol are null.
            return new ManifestacaoDestinatarioRetornoFacade
                                     (infEventoRetorno?.tpEvento,
                                     infEventoRetorno?.cStat ?? retorno.cStat,
                                     infEventoRetorno?.xMotivo ?? retorno.xMotivo,
                                     infEventoRetorno?.dhRegEvento ?? DateTime.Now,
                                     infEventoRetorno?.nProt);
        }

        /// <summary>
        /// Builds one manifestation event with the fixed national organ code and the given
        /// sequence, then sends it. It returns the raw answer so the caller can inspect cStat.
        /// </summary>
        private RetEnvEvento EnviarEventoManifestacaoDestinatario(IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade, DateTime dataHoraEvento, int sequenciaEvento)
        {
            var envEvento = new EnvEvento { idLote = manifestacaoDestinatarioFacade.IdLote };

            envEvento.evento.infEvento.cOrgao = CodigoOrgaoAmbienteNacional;
            envEvento.evento.infEvento.tbAmb = (int)Configuracao.TipoAmbiente;
            // The CPF/CNPJ branch is decided by the configuration's emitter document, but the
            // value written comes from the facade's CpfCnpj.
            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                envEvento.evento.infEvento.CPF = manifestacaoDestinatarioFacade.CpfCnpj.ApenasNumeros();
            }
            else
            {
                envEvento.evento.infEvento.CNPJ = manifestacaoDestinatarioFacade.CpfCnpj.RemoveCaracteresAlfanumerico();
            }
            envEvento.evento.infEvento.chNFe = manifestacaoDestinatarioFacade.ChaveAcesso;
            envEvento.evento.infEvento.dhEvento = dataHoraEvento;
            envEvento.evento.infEvento.tpEvento = manifestacaoDestinatarioFacade.CodigoTipoEvento;
            envEvento.evento.infEvento.nSeqEvento = sequenciaEvento;
            // xJust is set only when a justification is given; an empty or null one leaves the
            // field as the new event had it.
            if (!string.IsNullOrEmpty(manifestacaoDestinatarioFacade.Justificativa))
            {
                envEvento.evento.infEvento.detEvento.xJust = manifestacaoDestinatarioFacade.Justificativa;
            }

            var envioEventoService = new EnvioEventoService(Configuracao, envEvento);

            envioEventoService.EnviarXml();

            return envioEventoService.ObterRetorno();
        }

        /// <summary>
        /// Prefers the event-level cStat and falls back to the lot-level one when retEvento or
        /// infEvento is missing.
        /// </summary>
        private static int ObterCodigoStatusEvento(RetEnvEvento retorno)
        {
            return retorno.retEvento?.infEvento?.cStat ?? retorno.cStat;
        }

        /// <summary>
        /// Only the confirmation, not-performed and unknown-operation types count as conclusive;
        /// all other types are never resent.
        /// </summary>
        private static bool EventoDeManifestacaoConclusiva(int codigoTipoEvento)
        {
            return (codigoTipoEvento == Convert.ToInt32(EventosNfe.ManifestacaoDestinatarioConfirmacaoOperacao) ||
                    codigoTipoEvento == Convert.ToInt32(EventosNfe.ManifestacaoDestinatarioOperacaoNaoRealizada) ||
                    codigoTipoEvento == Convert.ToInt32(EventosNfe.ManifestacaoDestinatarioDesconhecimentoOperacao));
        }

        /// <summary>
        /// Sends a CT-e disagreement event with indDesacordoOper 1 and the caller's justification
        /// passed through RemoverAcentos(false) as xObs. Both the organ code and the
        /// configuration's emitter state come from CopiarTexto(2), applied to the key that
        /// ExtrairChaveDfe takes from the facade.
        /// </summary>
        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCteDesacordo(
            IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade)
        {
            var evento = new CteEventos.EventoCTe
            {
                InfEvento = new CteEventos.InfEventoEnvCTe
                {
                    chCTe = manifestacaoDestinatarioFacade.ChaveAcesso.ExtrairChaveDfe(),
                    CNPJ = manifestacaoDestinatarioFacade.CpfCnpj.RemoveCaracteresAlfanumerico(),
                    cOrgao = manifestacaoDestinatarioFacade.ChaveAcesso.ExtrairChaveDfe().CopiarTexto(2).ToInt(),
                    dhEvento = DateTime.Now,
                    nSeqEvento = 1,
                    tbAmb = (int)Configuracao.TipoAmbiente,
                    tpEvento = Convert.ToInt32(EventosCte.DesacordoDataHoraEntregaEfetiva),
                    DetEvento = new CteEventos.DetEvento
                    {
                        EventoContainer = new CteEventos.EvPrestDesacordo
                        {
                            xObs = manifestacaoDestinatarioFacade.Justificativa.RemoverAcentos(false),
                            indDesacordoOper = 1
                        }
                    }
                }
            };

            // Changes the shared Configuracao before the service is built. Every other method
            // reads this same object, so the change stays in effect for later calls on this
            // instance.
            Configuracao.SetarCodigoUfEmitente(manifestacaoDestinatarioFacade.ChaveAcesso.ExtrairChaveDfe().CopiarTexto(2).ToInt());

            var eventoService = new CteServicos.EnvioEventoCTeService(Configuracao, evento, ServicoCTe.RecepcaoEventoDesacordo);
            eventoService.EnviarXml();

            var retornoEvento = eventoService.ObterRetorno();

            // Reads InfEvento directly, with no fallback to lot-level fields as the NF-e event
            // methods have.
            return new ManifestacaoDestinatarioRetornoFacade(retornoEvento.InfEvento.tpEvento, retornoEvento.InfEvento.cStat,
                                                             retornoEvento.InfEvento.xMotivo, retornoEvento.InfEvento.dhRegEvento,
                                                             retornoEvento.InfEvento.nProt);
        }

        /// <summary>
        /// Cancels a disagreement event, with the same routing as the disagreement itself. It
        /// carries the original event's protocol in nProtEvPrestDes instead of a note and goes to
        /// the same RecepcaoEventoDesacordo service.
        /// </summary>
        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCteCancelamentoDesacordo(
            IManifestacaoDestinatarioFacade manifestacaoDestinatarioFacade)
        {
            var evento = new CteEventos.EventoCTe
            {
                InfEvento = new CteEventos.InfEventoEnvCTe
                {
                    chCTe = manifestacaoDestinatarioFacade.ChaveAcesso.ExtrairChaveDfe(),
                    CNPJ = manifestacaoDestinatarioFacade.CpfCnpj.RemoveCaracteresAlfanumerico(),
                    cOrgao = manifestacaoDestinatarioFacade.ChaveAcesso.ExtrairChaveDfe().CopiarTexto(2).ToInt(),
                    dhEvento = DateTime.Now,
                    nSeqEvento = 1,
                    tbAmb = (int)Configuracao.TipoAmbiente,
                    tpEvento = Convert.ToInt32(EventosCte.CancelamentoDesacordoDataHoraEntregaEfetiva),
                    DetEvento = new CteEventos.DetEvento
                    {
                        EventoContainer = new CteEventos.EvCancPrestDesacordo
                        {
                            nProtEvPrestDes = manifestacaoDestinatarioFacade.Protocolo
                        }
                    }
                }
            };

            // Same change to the shared configuration as in the disagreement method, with the same
            // lasting effect on later calls.
            Configuracao.SetarCodigoUfEmitente(manifestacaoDestinatarioFacade.ChaveAcesso.ExtrairChaveDfe().CopiarTexto(2).ToInt());

            var eventoService = new CteServicos.EnvioEventoCTeService(Configuracao, evento, ServicoCTe.RecepcaoEventoDesacordo);
            eventoService.EnviarXml();

            var retornoEvento = eventoService.ObterRetorno();

            return new ManifestacaoDestinatarioRetornoFacade(retornoEvento.InfEvento.tpEvento, retornoEvento.InfEvento.cStat,
                                                             retornoEvento.InfEvento.xMotivo, retornoEvento.InfEvento.dhRegEvento,
                                                             retornoEvento.InfEvento.nProt);
        }

        /// <summary>
        /// Downloads one document by access key through the distribution service. It keeps the
        /// first decoded document containing "nfeProc", saves it to the download folder and returns
        /// its XML text.
        /// </summary>
        public string EfetuarDownloadXml(IDownloadNfeFacade downloadNfeFacade)
        {
            var distDfeInt = new DistDFeInt
            {
                tpAmb = (int)Configuracao.TipoAmbiente,
                cUFAutor = Configuracao.CodigoUfEmitente,
                consChNFe = new ConsChNFe
                {
                    ChNFe = downloadNfeFacade.ChaveAcesso
                }
            };

            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                // As in the manifestation, the branch is chosen by the configuration's document,
                // while the value comes from the caller's CnpjEmissor.
                distDfeInt.CPF = downloadNfeFacade.CnpjEmissor.ApenasNumeros();
            }
            else
            {
                distDfeInt.CNPJ = downloadNfeFacade.CnpjEmissor.RemoveCaracteresAlfanumerico();
            }

            var distribuirInformacoesDfeService = new DistribuirInformacoesDfeService(Configuracao, distDfeInt);

            distribuirInformacoesDfeService.EnviarXml();

            var retorno = distribuirInformacoesDfeService.ObterRetorno();
            // Null when the answer has no lot or no docZip; the null-conditional below then leaves
            // arquivoXmlNFeProc null.
            var conteudo = retorno.loteDistDFeInt?.docZip?.Select(d => d.docZip.DecodificarBase64CompactoGzipParaString());
            var arquivoXmlNFeProc = conteudo?.FirstOrDefault(documento => documento.Contains("nfeProc"));

            // Error choice: with a reason text and cStat 138, the message asks the user to make
            // the manifestation first. With any other reason text, the message carries cStat and
            // reason; with no reason text, a generic unavailable message is thrown.
            if (arquivoXmlNFeProc.IsEmpty())
            {
                if (!string.IsNullOrEmpty(retorno.xMotivo))
                {
                    if (retorno.cStat.Equals(138))
                    {
                        throw new Exception($"Arquivo XML localizado. Faça a manifestação para realizar o download do XML completo.\nStatus: {retorno.cStat} - {retorno.xMotivo}");
                    }

                    throw new Exception($"cStat {retorno.cStat} - {retorno.xMotivo}");
                }

                throw new Exception("Arquivo XML não está disponível para download");
            }

            // Saving comes before the return, so a failure while writing either file throws and
            // the caller does not receive the XML.
            SalvarArquivosNFeNaPastaDeDownload(arquivoXmlNFeProc, downloadNfeFacade.ChaveAcesso);

            return arquivoXmlNFeProc;
        }

        /// <summary>
        /// Writes two download files named from the key: the NFe element alone as {key}-NFe.xml,
        /// and the whole processed document as {key}-procNFe.xml.
        /// </summary>
        private void SalvarArquivosNFeNaPastaDeDownload(string arquivoXmlNFeProc, string chaveAcesso)
        {
            var nFeProc = (NFeProc)arquivoXmlNFeProc.StringXmlToObject(typeof(NFeProc));

            var nomeArquivoDownload = $"{chaveAcesso}-NFe.xml";
            var nomeArquivoDownloadProcNFe = $"{chaveAcesso}-procNFe.xml";
            _geradorArquivos.GerarArquivoDownload(nomeArquivoDownload, nFeProc.NFe);
            _geradorArquivos.GerarArquivoDownload(nomeArquivoDownloadProcNFe, nFeProc);
        }

        public string ObterUrlConsultaQRCode()
        {
            // A new WebserviceEnderecador is built on each call from Configuracao as it stands at
            // call time.
            var webserviceEnderecador = new WebserviceEnderecador(Configuracao);
            return webserviceEnderecador.ObterUrlConsultaQRCode();
        }

        public string ObterUrlConsultaChaveAcesso()
        {
            var webserviceEnderecador = new WebserviceEnderecador(Configuracao);
            return webserviceEnderecador.ObterUrlConsultaChaveAcesso();
        }

        /// <summary>
        /// Prepares a document for offline contingency without calling any service. It corrects,
        /// signs and validates the note, then writes both the note and a processed wrapper as
        /// authorized files.
        /// </summary>
        public void EmitirEmContingenciaOffline(IDocumentoFiscalBaseFacade documentoFiscal)
        {
            var nfe = documentoFiscal.Obter<NFe>();

            // The corrections run before Assinar, so the signature is computed over the corrected
            // content.
            NFeXmlCorretor.CorrigirCodigosBarraInvalidos(nfe);
            NFeXmlCorretor.CorrigircBenefInvalidos(nfe);
            Assinar(nfe);

            //Validar xml antes de gerar os arquivos de protocolo assinados
            var validador = new Validador<NFe>(nfe);
            // Validation comes after signing and before any file is written, so if ValidarXml
            // throws, no authorized file is left behind.
            validador.ValidarXml();

            // The wrapper's protocol holds only the key taken from the note's Id; it has no
            // protocol number or status, because nothing was sent.
            var nfeProc = new NFeProc
            {
                protNFe = new ProtNFe
                {
                    infProt = new InfProt
                    {
                        chNFe =  nfe.InfNFe.stringId.ExtrairChaveDfe()
                    }
                },
                NFe = nfe
            };

            var nomeArquivoNFe = nfe.ObterNomeDoArquivo(nfeProc.protNFe.infProt.chNFe);
            // The key goes through ExtrairChaveDfe a second time for the generator, on top of the
            // extraction above.
            _geradorArquivos.GerarArquivoAutorizado(nomeArquivoNFe, nfe, TipoDocumento.Nfe, nfeProc.protNFe.infProt.chNFe.ExtrairChaveDfe());

            var nomeArquivoNFeProc = nfeProc.ObterNomeDoArquivo(nfeProc.protNFe.infProt.chNFe);
            _geradorArquivos.GerarArquivoAutorizado(nomeArquivoNFeProc, nfeProc, TipoDocumento.Nfe, nfeProc.protNFe.infProt.chNFe.ExtrairChaveDfe());
        }

        /// <summary>
        /// Returns the signed lot as an envelope string for the caller to send, after writing the
        /// signed note as a processing file; nothing is transmitted here.
        /// </summary>
        public string GerarXmlEnvioLoteAssinado(IDocumentoFiscalBaseFacade documentoFiscal, long idLote)
        {
            var nfe = documentoFiscal.Obter<NFe>();

            // A command-line argument containing "nfceceara", in any case, overrides the emitter.
            // It is split on ':' and its first part dropped; part 0 becomes the CNPJ, part 1 the
            // IE, and the Id is cleared before signing. For "x:A:B" the CNPJ becomes "A" and the
            // IE "B"; fewer than two parts after the first throws ArgumentOutOfRangeException.
            var numerosParaAssinatura = Environment.GetCommandLineArgs().FirstOrDefault(a => a.ToLower().Contains("nfceceara"));

            if (!string.IsNullOrEmpty(numerosParaAssinatura))
            {
                var agrupamentoDeNumeros = numerosParaAssinatura.Split(':').Skip(1).ToList();
                nfe.InfNFe.Emit.CNPJ = agrupamentoDeNumeros[0];
                nfe.InfNFe.Emit.IE = agrupamentoDeNumeros[1];
                nfe.InfNFe.Id = string.Empty;
            }

            // Assinar
            Assinar(nfe);

            //Validar xml antes de gerar os arquivos de xml enviado assinado
            var validador = new Validador<NFe>(nfe);
            validador.ValidarXml();

            // indSinc 1 marks the lot as synchronous, and the lot carries exactly this one note.
            var enviNFe = new EnviNFe
            {
                IdLote = idLote,
                indSinc = 1, //Sincrono
                NotasFiscais = new List<NFe> { nfe }
            };

            // The lot goes into the authorization body of the envelope; cancellation and
            // inutilization use their own body fields below.
            var dadosMensagem = new DadosMensagem
            {
                enviNFe = enviNFe
            };

            var envelope = new Envelope
            {
                soap12Body = new Body
                {
                    nfeDadosMsgAutorizacao = dadosMensagem
                }
            };

            // A local generator built from the stripped CPF/CNPJ, while the instance generator
            // uses the raw value.
            var geradorArquivos = new GeradorArquivos(Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico());
            geradorArquivos.GerarArquivoProcessamento(nfe.ObterNomeDoArquivo(nfe.InfNFe.stringId), nfe);

            return envelope.ObjetoEmXmlStringWithNamespaces(Encoding.UTF8);
        }

        /// <summary>
        /// Signs the note over its Id and stores the signature on the note. When infNFeSupl exists,
        /// it also gets the signature and the certificate; a null infNFeSupl skips both steps.
        /// </summary>
        private void Assinar(NFe nfe)
        {
            var assinatura = AssinaturaDigital.Assinar(nfe, nfe.InfNFe.stringId, Configuracao.CertificadoDigital);
            nfe.Signature = assinatura;
            nfe.infNFeSupl?.AdicionarSignature(assinatura);
            nfe.infNFeSupl?.AdicionarCertificadoDigital(Configuracao.CertificadoDigital);
        }

        /// <summary>
        /// Offline counterpart of CancelarDocumento. It builds the same plain cancellation event
        /// inline (sequence 1, local time), signs it over the event Id and validates it. It then
        /// saves the event as a processing file and returns the envelope without sending it.
        /// </summary>
        public string GerarXmlCancelamentoAssinado(ICancelaDocumentoFacade cancelaDocumentoFacade)
        {
            var envEvento = new EnvEvento { idLote = cancelaDocumentoFacade.IdLoteCancelamento };

            envEvento.evento.infEvento.cOrgao = Configuracao.CodigoUfEmitente;
            envEvento.evento.infEvento.tbAmb = (int)Configuracao.TipoAmbiente;
            if (Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico().Length == 11)
            {
                envEvento.evento.infEvento.CPF = Configuracao.CpfCnpjEmitente.ApenasNumeros();
            }
            else
            {
                envEvento.evento.infEvento.CNPJ = Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico();
            }
            envEvento.evento.infEvento.chNFe = cancelaDocumentoFacade.ChaveAcesso;
            envEvento.evento.infEvento.dhEvento = DateTime.Now;
            envEvento.evento.infEvento.tpEvento = Convert.ToInt32(EventosNfe.Cancelamento);
            envEvento.evento.infEvento.nSeqEvento = 1;
            envEvento.evento.infEvento.detEvento.nProt = cancelaDocumentoFacade.NumeroProtocolo;
            envEvento.evento.infEvento.detEvento.xJust = cancelaDocumentoFacade.Justificativa;

            // Signed after every field is set and validated only afterwards, so the validator sees
            // the event with its signature.
            var assinatura = AssinaturaDigital.Assinar(envEvento, envEvento.evento.infEvento.stringId, Configuracao.CertificadoDigital);
            envEvento.evento.Signature = assinatura;

            //Validar xml antes de gerar os de processamento
            var validador = new Validador<EnvEvento>(envEvento);
            validador.ValidarXml();

            // The event goes into the cancellation body field of the envelope.
            var dadosMensagem = new DadosMensagem { envEvento = envEvento };

            var envelope = new Envelope
            {
                soap12Body = new Body { nfeDadosMsgCancelamento = dadosMensagem }
            };

            var geradorArquivos = new GeradorArquivos(Configuracao.CpfCnpjEmitente.RemoveCaracteresAlfanumerico());
            geradorArquivos.GerarArquivoProcessamento(envEvento.ObterNomeDoArquivo((int)EventosNfe.Cancelamento, envEvento.evento.infEvento.chNFe), envEvento.evento);
            
            return envelope.ObjetoEmXmlStringWithNamespaces(Encoding.UTF8);
        }

        /// <summary>
        /// Prepares a signed inutilization envelope and saves the request under the caller's
        /// identifier. ProcessarRetornoInutilizacao later looks that file up by identifier, so both
        /// calls need the same value.
        /// </summary>
        public string GerarXmlInutilizacaoAssinado(IInutilizacaoFacade inutilizacaoFacade, string identificador)
        {
            var inutNfe = InutNFe.Criar((int)Configuracao.TipoAmbiente, Configuracao.CodigoUfEmitente, inutilizacaoFacade.Ano,
                                        inutilizacaoFacade.Cnpj.RemoveCaracteresAlfanumerico(),
                                        inutilizacaoFacade.Modelo, inutilizacaoFacade.Serie,
                                        inutilizacaoFacade.NumeroInicial, inutilizacaoFacade.NumeroFinal,
                                        inutilizacaoFacade.Justificativa);

            // Signed over InfInut.Id as built by InutNFe.Criar; the signature is attached before
            // validation.
            var assinatura = AssinaturaDigital.Assinar(inutNfe, inutNfe.InfInut.Id, Configuracao.CertificadoDigital);
            inutNfe.Signature = assinatura;

            //Validar xml antes de gerar os de processamento
            var validador = new Validador<InutNFe>(inutNfe);
            validador.ValidarXml();

            var envelope = new Envelope
            {
                soap12Body = new Body { nfeDadosMsgInutilizacao = new DadosMensagem { inutNFe = inutNfe } }
            };

            // Uses the instance generator and Configuracao.TipoDocumento, the same pair
            // ProcessarRetornoInutilizacao uses to find this file again.
            _geradorArquivos.GerarArquivoInutilizacao(inutNfe.ObterNomeDoArquivo(identificador), inutNfe, Configuracao.TipoDocumento);

            return envelope.ObjetoEmXmlStringWithNamespaces(Encoding.UTF8);
        }

        /// <summary>
        /// Handles the answer to a request prepared by GerarXmlInutilizacaoAssinado. It parses the
        /// envelope, pairs the answer with the saved request when one is found, and writes either a
        /// processed file or an error file.
        /// </summary>
        public IInutilizacaoRetornoFacade ProcessarRetornoInutilizacao(string xmlRetorno, string identificador)
        {
            // The whole answer is expected as an envelope string. The null-conditional sends a
            // missing result to the null check below instead of throwing here.
            var retInutNfe = ((Envelope)xmlRetorno.StringXmlToObject(typeof(Envelope))).soap12Body.NfeInutilizacaoResult?.retInutNFe;

            // An envelope without an inutilization answer throws before any file is touched.
            if (retInutNfe == null)
            {
                throw new Exception("Xml inválido");
            }

            var arquivoInutilizacao = _geradorArquivos.ObterCaminhoArquivoInutilizacao(Configuracao.TipoDocumento, identificador);

            // An empty path means no saved request was found; the processed wrapper then holds
            // only the answer, with InutNFe null.
            InutNFe inutNfe = string.IsNullOrEmpty(arquivoInutilizacao) ? null : (InutNFe)arquivoInutilizacao.Ler(typeof(InutNFe));

            var procInutNfe = new ProcInutNFe { RetInutNFe = retInutNfe, InutNFe = inutNfe };

            // Only cStat 102 writes the processed file, named from the answer's Id; every other
            // status goes to the error branch.
            if (retInutNfe.InfInut.cStat == 102)
            {
                _geradorArquivos.GerarArquivoInutilizacao(procInutNfe.ObterNomeDoArquivo(retInutNfe.InfInut.stringId), procInutNfe, Configuracao.TipoDocumento);
            }
            else
            {
                // The saved request is removed only when it was read. The error file is then named
                // from the request Id, or from the identifier when no request was read.
                if (inutNfe.IsNotNull())
                {
                    arquivoInutilizacao.RemoverArquivo();
                }
                // The error text is the cStat in invariant culture, a dash, then the reason and a
                // period: cStat 1 with reason X gives "1 - X.".
                _geradorArquivos.GerarArquivoDeErros(procInutNfe.ObterNomeDoArquivoDeErro(inutNfe?.InfInut.Id ?? identificador), $"{retInutNfe.InfInut.cStat.ToString(CultureInfo.InvariantCulture)} - " +
                                                     $"{retInutNfe.InfInut.xMotivo}.");
            }

            // Returned for both outcomes; the caller tells them apart by cStat.
            return new InutilizacaoRetornoFacade(retInutNfe.InfInut.cStat, retInutNfe.InfInut.xMotivo, retInutNfe.InfInut.nProt, retInutNfe.InfInut.dhRecbto);
        }
    }
}
#pragma warning restore 1591
