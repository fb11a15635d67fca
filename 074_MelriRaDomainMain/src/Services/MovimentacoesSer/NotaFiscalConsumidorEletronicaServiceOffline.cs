/*
 * Emits, cancels and contingency-emits NFC-e documents through an offline configuration, and
 * records each outcome as history entries on the document. Each public method builds a new
 * strategy service from the document's company data and the offline settings, stores it in the
 * shared static field, and then calls it. Normal emission sends a one-document synchronous batch.
 * It then maps each returned protocol status to a situation code. It can fall back to contingency
 * emission when the send throws, or when the document is not authorized and the rejection code is
 * a known one. Every public method rethrows failures wrapped in an exception whose message starts
 * with "Falha: ", except when normal emission falls back to contingency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Rejeicoes;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TiposEmissao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Historico = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Historico;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public static class NotaFiscalConsumidorEletronicaServiceOffline
    {
        /// <summary>
        /// Shared by all three public methods, and reassigned at the start of each one before use.
        /// After a call returns it keeps the service built by that call.
        /// </summary>
        private static DocumentoEletronicoNFeStrategyService _documentoEletronicoStrategyService;

        #region Public Methods

        /// <summary>
        /// Outcomes are recorded as history: first a situation-11 entry for the send, then one
        /// entry per returned protocol. A failure or a known rejection may then lead on to
        /// EmitirEmContingenciaOffline when the configuration enables automatic contingency.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EmitirNormalOffline(IDocumentoFiscalEletronico documento, IWebProxy proxy, string nomeUsuario, ConfiguracaoOffline configuracaoOffline)
        {
            GeradorArquivos geradorArquivos;
            Historico historico;
            try
            {
                // The key is generated here with 1, while the contingency path regenerates it with
                // 9. This runs before the batch is sent, so the sent document carries the key for
                // this path.
                documento.GerarChaveAcesso(1);

                // Built on every call, so changes to the offline configuration or certificate take
                // effect on the next emission. The emission type here comes from EmissaoNormal,
                // unlike the contingency method.
                _documentoEletronicoStrategyService = new DocumentoEletronicoNFeStrategyService(new DocumentoFiscalServiceFacade(
                    ConfiguracaoFacadeFactory.Init()
                        .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(configuracaoOffline.CertificadoDigitalNFeThumbPrint, documento.Empresa.PessoaReferencia.ToString()))
                        .SetarCnpjEmitente(documento.Empresa.Cnpj)
                        .SetarCodigoUfEmitente(documento.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge)
                        .SetarTipoAmbiente(configuracaoOffline.TipoAmbienteNotaFiscalConsumidorEletronicaOffline)
                        .SetarTipoEmissao(new EmissaoNormal().Codigo)
                        .SetarTipoDocumento(TipoDocumento.Nfe)
                        .SetarCSC(configuracaoOffline.CSCCodigoSegurancaContribuinteNFCe)
                        .SetarIdentificadoCSC(configuracaoOffline.IdentificadorCSCNFCe)
                        .SetarProxy(proxy)
                        .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoOffline.GerarNovosCodigosPagamentoNt2020006)
                        .SetarGerarQRVersao3Nt2025001(configuracaoOffline.GerarQRVersao3Nt2025001)
                        .SetarGerarCamposReferenteReformaTributariaConsumo(configuracaoOffline.GerarCamposReferenteReformaTributariaConsumo)
                        .Criar()));

                // The document is wrapped in a single-item list. The receipt supplies the receipt
                // number and environment for the first history entry and the protocols for the
                // loop below.
                var reciboRetorno = _documentoEletronicoStrategyService.EnviarLoteSincrono(new List<IDocumentoFiscalEletronico> { documento }, 1);

                // Added before the protocols are read, so this entry exists even when the receipt
                // carries no protocols.
                documento.AdicionarHistorico(HistoricoFactory.Init()
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarSituacaoMovimentacao(11)
                    .SetarObservacao("Documento emitido com servidor Off-line")
                    .SetarNumeroRecibo(reciboRetorno.NumeroRecibo)
                    .SetarTipoAmbiente(reciboRetorno.TipoAmbiente)
                    .SetarOffline(true)
                    .Criar());

                // One history entry per protocol. Its situation comes from ObterCodigoSituacao, so
                // status 100 yields 13, 302 yields 7 and 999 yields 6. The observation starts with
                // "status - reason", which the rejection parsing below relies on.
                foreach (var protocolo in reciboRetorno.ProtocolosRecebimentoNFeFacade)
                {
                    // A new generator per protocol, keyed by the company's CPF/CNPJ; the
                    // null-conditional passes null when the company is missing. It supplies the
                    // processed XML for that protocol's access key.
                    geradorArquivos = new GeradorArquivos(documento.Empresa?.CpfCnpj);

                    historico = HistoricoFactory.Init()
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarSituacaoMovimentacao(ObterCodigoSituacao(protocolo.CodigoStatus))
                        .SetarObservacao($"{protocolo.CodigoStatus} - {protocolo.Motivo} {protocolo.MensagemSefaz}\nChave: {protocolo.ChaveAcesso}")
                        .SetarNumeroProtoloco(protocolo.Protocolo)
                        .SetarXml(geradorArquivos.ObterProcNfe(protocolo.ChaveAcesso))
                        .SetarChaveAcessoCorreta(protocolo.ChaveAcessoCorreta)
                        .Criar();

                    documento.AdicionarHistorico(historico);
                }

                // A retry is considered only for a non-authorized result and only when automatic
                // contingency is switched on.
                if (!documento.Situacao.Is<Autorizado>() && configuracaoOffline.TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente)
                {
                    // 14 is the situation written by EmitirEmContingenciaOffline, so a document
                    // that already went through contingency is not sent there again.
                    if (documento.Historicos.All(h => h.SituacaoMovimentacao.Codigo != 14))
                    {
                        // Takes the text before the first '-' of the observation, for example "204
                        // - Duplicidade ..." gives "204". An observation with no '-' yields the
                        // whole trimmed text.
                        var codigoRejeicao = documento.Historico.Observacao.Split('-')[0].Trim();
                        // A null list of known rejections becomes an empty array, so no code
                        // matches and no retry happens.
                        var rejeicoesAceitaveisParaNovaTransmissao = Rejeicoes.RejeicoesConhecidas?.ToArray() ?? new string[0];


                        if (codigoRejeicao.In(rejeicoesAceitaveisParaNovaTransmissao))
                        {
                            EmitirEmContingenciaOffline(documento, proxy, nomeUsuario, configuracaoOffline);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the try block lands here. With the flag on, the error is not
                // rethrown and contingency emission is attempted instead; with it off, the
                // original exception is kept as the inner exception.
                if (configuracaoOffline.TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente)
                {
                    EmitirEmContingenciaOffline(documento, proxy, nomeUsuario, configuracaoOffline);
                }
                else
                {
                    throw new Exception("Falha: " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Sends a cancellation event using the last authorization protocol. Success codes 135 and
        /// 155 update the document and its installments. Code 573 becomes an exception, and any
        /// other code is logged as a rejected event without changing the document's situation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CancelarNormalOffline(IDocumentoFiscalEletronico documento, IWebProxy proxy, string nomeUsuario, ConfiguracaoOffline configuracaoOffline)
        {
            try
            {
                // Same configuration as normal emission, with the normal emission type.
                _documentoEletronicoStrategyService = new DocumentoEletronicoNFeStrategyService(new DocumentoFiscalServiceFacade(
                    ConfiguracaoFacadeFactory.Init()
                        .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(configuracaoOffline.CertificadoDigitalNFeThumbPrint, documento.Empresa.PessoaReferencia.ToString()))
                        .SetarCnpjEmitente(documento.Empresa.Cnpj)
                        .SetarCodigoUfEmitente(documento.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge)
                        .SetarTipoAmbiente(configuracaoOffline.TipoAmbienteNotaFiscalConsumidorEletronicaOffline)
                        .SetarTipoEmissao(new EmissaoNormal().Codigo)
                        .SetarTipoDocumento(TipoDocumento.Nfe)
                        .SetarCSC(configuracaoOffline.CSCCodigoSegurancaContribuinteNFCe)
                        .SetarIdentificadoCSC(configuracaoOffline.IdentificadorCSCNFCe)
                        .SetarProxy(proxy)
                        .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoOffline.GerarNovosCodigosPagamentoNt2020006)
                        .SetarGerarQRVersao3Nt2025001(configuracaoOffline.GerarQRVersao3Nt2025001)
                        .SetarGerarCamposReferenteReformaTributariaConsumo(configuracaoOffline.GerarCamposReferenteReformaTributariaConsumo)
                        .Criar()));

                var orgao = "1";
                var chaveAcesso = documento.ChaveAcesso;
                // Uses the most recent authorized history entry. If there is none, the protocol
                // passed on is null.
                var protocoloAntrior = documento.Historicos.OfType<HistoricoAutorizado>().LastOrDefault()?.NumeroProtocolo;

                var cancelaDocumentoFacade = new CancelaDocumentoFacade(orgao, chaveAcesso, protocoloAntrior, $"Cancelamento de NFC-e autorizado por {nomeUsuario}");

                // The result is cast to the event-return interface; a result of another type makes
                // this throw and reach the catch below.
                var retornoEnvioEventoFacade = (IRetornoEnvioEventoFacade)_documentoEletronicoStrategyService.Cancelar(cancelaDocumentoFacade);

                // For either accepted code, three things happen in order: a situation-2 history
                // entry, a pending entry for each installment, then a situation-4 entry carrying
                // the event protocol and XML.
                if (retornoEnvioEventoFacade.CodigoStatus == 135 || retornoEnvioEventoFacade.CodigoStatus == 155)
                {
                    var historico = (Historico)HistoricoFactory
                        .Init()
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarSituacaoMovimentacao(MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(2))
                        .SetarObservacao("Concluído")
                        .Criar();

                    documento.AdicionarHistorico(historico);

                    // Each installment's pending entry is built from that installment's last
                    // waiting entry, which is null when it has none.
                    foreach (var pagamentoRecebimento in documento.PagamentoRecebimento.Parcelas)
                    {
                        pagamentoRecebimento.AdicionarHistorico(new HistoricoPendente(pagamentoRecebimento.Historico.OfType<HistoricoAguardando>().LastOrDefault(), nomeUsuario));
                    }

                    // The XML fields fall back to empty strings when the return cannot be
                    // converted to the concrete facade type.
                    var historicoEvento = (Historico)HistoricoFactory.Init()
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarSituacaoMovimentacao(MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(4))
                        .SetarObservacao($"Cancelamento de NFC-e autorizado por {nomeUsuario}")
                        .SetarNumeroProtoloco(retornoEnvioEventoFacade.Protocolo)
                        .SetarDataAutorizacao(retornoEnvioEventoFacade.DataHoraRecibo)
                        .SetarXml(retornoEnvioEventoFacade.To<RetornoEnvioEventoFacade>()?.UltimoArquivoXmlRetorno ?? string.Empty)
                        .SetarXmlEnvio(retornoEnvioEventoFacade.To<RetornoEnvioEventoFacade>()?.UltimoArquivoXmlEnvio ?? string.Empty)
                        .Criar();

                    documento.AdicionarHistorico(historicoEvento);
                }
                else if (retornoEnvioEventoFacade.CodigoStatus == 573)
                {
                    throw new Exception($"{retornoEnvioEventoFacade.CodigoStatus} - {retornoEnvioEventoFacade.Motivo}");
                }
                else
                {
                    // Keeps the document's current situation and flags the entry as an event
                    // rejection, so only the log records the refusal.
                    documento.AdicionarHistoricoSemAlterarSituacao(HistoricoFactory.Init()
                        .SetarNomeUsuario(nomeUsuario)
                        .SetarSituacaoMovimentacao(documento.Situacao)
                        .SetarObservacao($"{retornoEnvioEventoFacade.CodigoStatus} - {retornoEnvioEventoFacade.Motivo}")
                        .RejeicaoEvento(true)
                        .Criar());
                }
            }
            catch (Exception ex)
            {
                // Also rewraps the 573 exception raised above.
                throw new Exception("Falha: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Called directly or as the fallback from EmitirNormalOffline. It regenerates the key,
        /// reconfigures the service with the contingency emission type, and marks the document with
        /// situation 14, the code EmitirNormalOffline checks to avoid repeating contingency.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EmitirEmContingenciaOffline(IDocumentoFiscalEletronico documento, IWebProxy proxy, string nomeUsuario, ConfiguracaoOffline configuracaoOffline)
        {
            try
            {
                // Overwrites the key produced by a previous normal attempt, so the document now
                // carries the contingency key.
                documento.GerarChaveAcesso(9);

                // The only difference from the other configurations is the emission type taken
                // from EmissaoContingencia.
                _documentoEletronicoStrategyService = new DocumentoEletronicoNFeStrategyService(new DocumentoFiscalServiceFacade(
                ConfiguracaoFacadeFactory.Init()
                    .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(configuracaoOffline.CertificadoDigitalNFeThumbPrint, documento.Empresa.PessoaReferencia.ToString()))
                    .SetarCnpjEmitente(documento.Empresa.Cnpj)
                    .SetarCodigoUfEmitente(documento.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge)
                    .SetarTipoAmbiente(configuracaoOffline.TipoAmbienteNotaFiscalConsumidorEletronicaOffline)
                    .SetarTipoEmissao(new EmissaoContingencia().Codigo)
                    .SetarTipoDocumento(TipoDocumento.Nfe)
                    .SetarCSC(configuracaoOffline.CSCCodigoSegurancaContribuinteNFCe)
                    .SetarIdentificadoCSC(configuracaoOffline.IdentificadorCSCNFCe)
                    .SetarProxy(proxy)
                    .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoOffline.GerarNovosCodigosPagamentoNt2020006)
                    .SetarGerarQRVersao3Nt2025001(configuracaoOffline.GerarQRVersao3Nt2025001)
                    .SetarGerarCamposReferenteReformaTributariaConsumo(configuracaoOffline.GerarCamposReferenteReformaTributariaConsumo)
                    .Criar()));

                // Nothing is returned here. Success is recorded only by the history entry below,
                // which is skipped if this call throws.
                _documentoEletronicoStrategyService.EmitirEmContingeciaOffline(documento);

                // The offline flag and situation 14 mark the document as emitted in contingency;
                // no receipt or protocol is attached.
                documento.AdicionarHistorico(HistoricoFactory.Init()
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarSituacaoMovimentacao(14)
                    .SetarObservacao("Documento emitido em contingência com servidor Off-line")
                    .SetarOffline(true)
                    .Criar());
            }
            catch (Exception ex)
            {
                // Every failure in this method propagates to the caller, including when it was
                // reached from the catch in EmitirNormalOffline.
                throw new Exception("Falha: " + ex.Message, ex);
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Maps a protocol status to a situation code: 100 or 150 give 13; 110, 205, 301 or 302
        /// give 7; every other status, including unknown ones, gives 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int ObterCodigoSituacao(int codigoStatus)
        {
            switch (codigoStatus)
            {
                case 100:
                case 150:
                    return 13;
                case 110:
                case 205:
                case 301:
                case 302:
                    return 7;
                default:
                    return 6;
            }
        }

        #endregion Private Methods
    }
}
