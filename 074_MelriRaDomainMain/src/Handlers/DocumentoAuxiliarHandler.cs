/*
 * Reacts to four domain events and updates the movements linked to the document that raised each
 * one. When a fiscal document is effectuated, the purchase orders that a purchase invoice
 * references are marked received. Then the auxiliary documents it references are loaded, and each
 * gets a history entry chosen by its type and situation. Previsao documents also get their
 * RegistroD and external request updated with cupom data. On cancellation, purchase orders and the
 * referenced previsao documents and pre-sales go back to pending. Voiding a DAV cancels its
 * external request and delivery on a background thread, and voiding a pre-sale writes a turnstile
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using RegistroD2 = MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistroD2;

namespace MelriRa.Domain.Main.Handlers {

    /// <summary>
    /// Caso ocorra um: Inutilizar, Cancelar, Autenrizar
    /// Deve alterar a situação de todos DAV que estao vinculados
    /// </summary>
    [DoNotVirtualize]
    public class DocumentoAuxiliarHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
                                            IDomainEventHandler<CancelouDocumentoFiscalEvent>,
                                            IDomainEventHandler<InutilizouDocumentoAuxiliarVendaEvent>,
                                            IDomainEventHandler<InutilizouPreVendaEvent> {

        /// <summary>
        /// Each repository comes in from the constructor. Changes made to loaded entities are saved
        /// only through the matching write repository.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<RequisicaoExterna> _requisicaoExternaRepositoryRead;
        private readonly IRequisicaoExternaRepositoryWrite _requisicaoExternaRepositoryWrite;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<EntregaDelivery> _entregaDeliveryRepositoryRead;
        private readonly IRepositoryWrite<EntregaDelivery> _entregaDeliveryRepositoryWrite;

        public DocumentoAuxiliarHandler(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                        IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                        IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
                                        IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
                                        IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                        IPessoaRepositoryRead pessoaRepositoryRead,
                                        IRepositoryRead<RequisicaoExterna> requisicaoExternaRepositoryRead,
                                        IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
                                        IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                        IRepositoryRead<EntregaDelivery> entregaDeliveryRepositoryRead,
                                        IRepositoryWrite<EntregaDelivery> entregaDeliveryRepositoryWrite) {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _requisicaoExternaRepositoryRead = requisicaoExternaRepositoryRead;
            _requisicaoExternaRepositoryWrite = requisicaoExternaRepositoryWrite;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _entregaDeliveryRepositoryRead = entregaDeliveryRepositoryRead;
            _entregaDeliveryRepositoryWrite = entregaDeliveryRepositoryWrite;
        }

        /// <summary>
        /// The one-argument overload only acts when the entity is a NotaFiscalCompra, where it
        /// gives the purchase orders that entity references the situation with code 9. For any
        /// other entity it does nothing, and any error it hits is logged and swallowed.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent) {
            AlterarSituacaoDocumentoAuxiliarVenda(domainEvent.Entity);

            // The company is looked up once per event and shared by every linked DAV below. The
            // cast yields null when the person found is not an Emitente.
            var empresa = _pessoaRepositoryRead.GetById(domainEvent.Entity.EmpresaReferencia) as Emitente;
            // Keeps only the references marked as billed auxiliary documents and projects them to
            // the referenced movement ids that GetIn loads below.
            var vinculados = domainEvent.Entity.MovimentacoesReferenciadas.Where(x => x is IDocumentoAuxiliarReferenciadoFaturado)
                                                                          .Select(x => x.MovimentacaoReferencia)
                                                                          .ToListEmptyWhenNull();

            // With nothing linked, the method returns before any load or batch Update.
            if (vinculados.IsEmpty()) return;

            var documentos = _movimentacaoRepositoryRead.GetIn(x => x.Id, vinculados);

            foreach (var documento in documentos) {
                // A new history instance is built for each document, so no two documents share one
                // Historico.
                var historico = HistoricoAlterarSituacao(domainEvent);

                // For a service order, when the company setting for joint fiscal emission is off,
                // the fiscal document id is recorded on it. It goes in as the completed service
                // document if the event entity is a NotaFiscalServico, otherwise as the product
                // reference. The setting is read again on every iteration, keyed by the company id
                // as a string.
                if (documento is DocumentoAuxiliarVendaOrdemServico
                    && !_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString()).Saida.EmitirDocumentoFiscalConjugado.Valor) {
                    if (domainEvent.Entity is NotaFiscalServico) {
                        (documento as DocumentoAuxiliarVendaOrdemServico).SetarDocumentoFiscalServicoConcluido(domainEvent.Entity.Id);
                    } else {
                        (documento as DocumentoAuxiliarVendaOrdemServico).SetarDocumentoFiscalProdutoReferencia(domainEvent.Entity.Id);
                    }
                }

                // Documents already Concluido or Inutilizado only get the entry appended without a
                // situation change. This check runs before the type dispatch, so finished DAVs
                // never reach the partial-import logic.
                if (HelperObject.Is<Concluido>(documento.Situacao) || HelperObject.Is<Inutilizado>(documento.Situacao)) {
                    documento.AdicionarHistoricoSemAlterarSituacao(historico);
                } else if (documento is DocumentoAuxiliarVenda) {
                    HelperObject.ToDo<DocumentoAuxiliarVenda>(documento, dav => AlterarSituacaoDocumentoAuxiliarVenda(dav, historico, empresa, domainEvent.Entity));
                } else if (documento is PreVenda) {
                    HelperObject.ToDo<PreVenda>(documento, preVenda => LidarComPreVenda(preVenda, historico));
                } else {
                    documento.AdicionarHistorico(historico);
                }

                // Runs whatever branch was taken above. Both calls return at once when the event
                // has no CupomFiscal.
                if (documento is DocumentoAuxiliarPrevisao) {
                    AlterarRegistroSped(documento, domainEvent.CupomFiscal);
                    AlterarMre(documento, domainEvent.CupomFiscal);
                }
            }
            // One batch write of all loaded documents after the loop. RegistroD and external
            // requests were already saved inside the loop through their own repositories.
            _movimentacaoRepositoryWrite.Update(documentos);
        }

        /// <summary>
        /// The turnstile file is written with the Faturada event before the history entry is added.
        /// </summary>
        private void LidarComPreVenda(PreVenda preVenda, Historico historico) {
            EnviarArquivoPreVendaParaCatraca(preVenda.Numero.ToString(), Evento.Faturada);
            preVenda.AdicionarHistorico(historico);
        }

        /// <summary>
        /// Reads the turnstile settings for the head office. No file is written when pre-sale file
        /// generation is off or the directory is null or empty. Otherwise the file carries the
        /// pre-sale number, the event and the configured status value, and Salvar writes it under
        /// that directory.
        /// </summary>
        private void EnviarArquivoPreVendaParaCatraca(string numPreVenda, Evento evento) {
            var config = _configuracaoServidorRepositoryRead.GetConfiguracaoCatracaMatriz();
            if (!config.GerarArquivosPreVenda) return;

            var pasta = (string)config.Diretorio;

            if (string.IsNullOrEmpty(pasta)) return;

            var arquivo =  ArquivoCatracaFactorySi.Criar()
                        .ComCaminhoDoArquivo(pasta)
                        .ComNumero(numPreVenda)
                        .ComEvento(evento)
                        .ComControleAcesso(config.StatusComanda.Valor);

            arquivo.Salvar();
        }

        /// <summary>
        /// Takes the plain path, a history that changes the situation, unless all of these hold:
        /// the company system is administrator, the effectuation is a NotaFiscalEletronica, the DAV
        /// has partial-import items, and the note was not emitted by PDV and the import is not
        /// concluded. In that case the DAV keeps its current situation.
        /// </summary>
        private void AlterarSituacaoDocumentoAuxiliarVenda(DocumentoAuxiliarVenda dav, Historico historico, Emitente empresa, IMovimentacaoEfetivacao movimentacaoEfetivacao) {
            if (!empresa.Sistema.IsAdministrador || movimentacaoEfetivacao.Tipo != TipoMovimentacao.NotaFiscalEletronica) {
                dav.AdicionarHistorico(historico);
                return;
            }
            if (dav.ItensImportacaoParcial == null || !dav.ItensImportacaoParcial.Any()) {
                dav.AdicionarHistorico(historico);
                return;
            }
            if (HelperObject.To<NotaFiscalEletronicaSaida>(movimentacaoEfetivacao).IsEmitidaPdv || dav.ImportacaoConcluida) {
                dav.AdicionarHistorico(historico);
                return;
            }

            // The partial entry copies the DAV's own situation and suffixes the observation. For
            // example, "Faturado com X número 15" becomes "Faturado com X número 15 -
            // Parcialmente".
            var historicoParcial = FluentFactory<HistoricoFactory>.Init()
                .SetarSituacaoMovimentacao(dav.Situacao)
                .SetarNomeUsuario(historico.NomeUsuario)
                .SetarObservacao(string.Format("{0} - Parcialmente", historico.Observacao))
                .Criar();

            dav.AdicionarHistoricoSemAlterarSituacao(historicoParcial);
        }

        /// <summary>
        /// The situation is Concluido when the event has no CupomFiscal, otherwise
        /// EmitidoCupomFiscal. For a document number 123 the observation reads "Faturado com
        /// &lt;description of Tipo&gt; número 123", where the description comes from the
        /// DescricaoAttribute on the entity's Tipo value.
        /// </summary>
        private static Historico HistoricoAlterarSituacao(EfetivouDocumentoFiscalEvent domainEvent) {
            var situacao = domainEvent.CupomFiscal == null ? new Concluido() as SituacaoMovimentacao : new EmitidoCupomFiscal();

            var historico = FluentFactory<HistoricoFactory>.Init()
                .SetarSituacaoMovimentacao(situacao)
                .SetarNomeUsuario(domainEvent.Entity.Historico.NomeUsuario)
                .SetarObservacao(string.Format("Faturado com {0} número {1}",
                                               HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(domainEvent.Entity.Tipo),
                                               domainEvent.Entity.Numero))
                .Criar();

            return historico;
        }

        /// <summary>
        /// The parameter named nfce receives any DocumentoAuxiliarPrevisao from the effectuation
        /// handler. Nothing happens when either argument is null.
        /// </summary>
        private void AlterarRegistroSped(Movimentacao nfce, CupomFiscal cupomFiscal) {
            if (HelperObject.IsNull(cupomFiscal)) return;
            if (HelperObject.IsNull(nfce)) return;

            // Builds the filter by nesting specifications: records of type RegistroD2, then
            // restricted to the movement's company, then to the movement id. The result becomes
            // null if it is not a RegistroD.
            var registroD = _registroPafEcfRepositoryRead.ObterRegistroPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorMovimentacaoRegistroD(RegistroPafEcfSpecifications.PorEmpresa(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroD2>(), nfce.EmpresaReferencia),
                                                                                                                                                    nfce.Id)
                                                                                                                                                    ) as RegistroD;

            if (HelperObject.IsNull(registroD)) return;

            // The updated record is taken from the return value and that instance is what gets
            // saved. It is stamped with the cupom's Coo and the ECF sequence number.
            registroD = registroD.AtualizarRegistroD2DavEmitidoEcf(cupomFiscal.Coo, cupomFiscal.NumeroSequencialEcf);
            _registroPafEcfRepositoryWrite.Atualizar(registroD);
        }

        /// <summary>
        /// Finds the external request whose movement reference is this document. If there is one,
        /// it stores the cupom's Ccf and manufacture number on it. Without a cupom or a request
        /// nothing is written.
        /// </summary>
        private void AlterarMre(Movimentacao movimentacao, CupomFiscal cupomFiscal) {
            if(HelperObject.IsNull(cupomFiscal)) return;

            var requisicao = _requisicaoExternaRepositoryRead.FindOne(RequisicaoExternaSpecification.PorMovimentacaoReferencia(movimentacao.Id));
            if(HelperObject.IsNull(requisicao)) return;
            requisicao.AdicionarDadosCupomFiscal(cupomFiscal.Ccf, cupomFiscal.NumeroFabricacao);
            _requisicaoExternaRepositoryWrite.Update(requisicao);
        }

        /// <summary>
        /// Purchase orders referenced by a purchase invoice are made pending first. This step logs
        /// and swallows its own errors, so the rest of this handler still runs.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent) {
            AlterarSituacaoMovimentacao(domainEvent.Entity);

            var referencias = domainEvent.Entity.MovimentacoesReferenciadas.Where( x => x is IDocumentoAuxiliarReferenciadoFaturado).Select(x => x.MovimentacaoReferencia).ToListEmptyWhenNull();
            var documentosReferenciados = _movimentacaoRepositoryRead.GetIn(x => x.Id, referencias);
            var documentosPrevisao = documentosReferenciados.OfType<DocumentoAuxiliarPrevisao>();
            var preVendas = documentosReferenciados.OfType<PreVenda>();

            // Returns before the batch Update when no previsao document or pre-sale is linked.
            // Referenced documents of other types are then left untouched.
            if(!documentosPrevisao.Any() && !preVendas.Any()) return;

            // History is changed before the fiscal reference is removed. Service notes clear the
            // service document references, and any other entity clears the product reference.
            foreach(var documento in documentosPrevisao) {
                AlterarHistorico(domainEvent, documento);
                if(domainEvent.Entity is NotaFiscalServico) {
                    documento.RemoverDocumentosFiscaisServicoReferencia();
                } else {
                    documento.RemoverDocumentoFiscalProdutoReferencia();
                }
            }

            foreach(var preVenda in preVendas) {
                AlterarHistorico(domainEvent, preVenda);
            }
            // Updates the whole referenced list, including documents of types the loops above did
            // not modify.
            _movimentacaoRepositoryWrite.Update(documentosReferenciados);
        }

        /// <summary>
        /// Documents whose situation is EmitidoCupomFiscal are left as they are. All others are
        /// made pending through ITornarPendente with an Aguardando history naming the cancelled
        /// document number.
        /// </summary>
        private static void AlterarHistorico(CancelouDocumentoFiscalEvent domainEvent, Movimentacao movimentacao) {
            if(HelperObject.Is<EmitidoCupomFiscal>((movimentacao as ITornarPendente).Situacao)) return;

            var newHistorico = FluentFactory<HistoricoFactory>.Init()
                        .SetarSituacaoMovimentacao(new Aguardando())
                        .SetarNomeUsuario(domainEvent.Entity.Historico.NomeUsuario)
                        .SetarObservacao(string.Format("Documento Fiscal número {0} cancelado", domainEvent.Entity.Numero))
                        .Criar();

            (movimentacao as ITornarPendente).TornarPendente(newHistorico);
        }

        /// <summary>
        /// Used when a fiscal document is effectuated. Each referenced purchase order gets the
        /// situation looked up by code 9, with an observation naming the purchase invoice number.
        /// </summary>
        private void AlterarSituacaoDocumentoAuxiliarVenda(IMovimentacaoEfetivacao movimentacaoEfetivacao) {
            AlterarPedidosCompra(movimentacaoEfetivacao, pedido => {
                var newHistorico = FluentFactory<HistoricoFactory>.Init()
                    .SetarNomeUsuario(movimentacaoEfetivacao.Historico.NomeUsuario)
                    .SetarObservacao(string.Format("Recebido - Nota fiscal de compra número {0}", movimentacaoEfetivacao.Numero))
                    .SetarSituacaoMovimentacao(SituacoesMovimentacao.ObterPorCodigo(9))
                    .Criar();

                pedido.AdicionarHistorico(newHistorico);
            });
        }

        /// <summary>
        /// Used on cancellation. Each referenced purchase order is made pending with an Aguardando
        /// history naming the cancelled invoice number.
        /// </summary>
        private void AlterarSituacaoMovimentacao(IMovimentacaoEfetivacao movimentacaoEfetivacao) {
            AlterarPedidosCompra(movimentacaoEfetivacao, pedido => {
                var newHistorico = FluentFactory<HistoricoFactory>.Init()
                                    .SetarSituacaoMovimentacao(new Aguardando())
                                    .SetarNomeUsuario(movimentacaoEfetivacao.Historico.NomeUsuario)
                                    .SetarObservacao(string.Format("Nota fiscal de compra número {0} cancelado", movimentacaoEfetivacao.Numero))
                                    .Criar();

                pedido.TornarPendente(newHistorico);
            });
        }

        /// <summary>
        /// Shared by both purchase-order paths. It runs only for a NotaFiscalCompra and only
        /// follows PedidoCompraReferenciado references.
        /// </summary>
        private void AlterarPedidosCompra(IMovimentacaoEfetivacao movimentacaoEfetivacao, Action<PedidoCompra> acao) {
            try {
                var notaFiscalCompra = movimentacaoEfetivacao as NotaFiscalCompra;
                if (notaFiscalCompra == null) return;

                var referencias = notaFiscalCompra.MovimentacoesReferenciadas.Where(x => x is PedidoCompraReferenciado)
                                                                             .Select(x => x.MovimentacaoReferencia);

                // It keeps only loaded movements that are PedidoCompra and returns before Update
                // when none are found.
                var pedidos = _movimentacaoRepositoryRead.GetIn(x => x.Id, referencias).OfType<PedidoCompra>();
                if (!pedidos.Any()) return;

                foreach (var pedido in pedidos) {
                    acao(pedido);
                }
                // The cast relies on IEnumerable covariance so the orders can go through the
                // Movimentacao batch update.
                _movimentacaoRepositoryWrite.Update((IEnumerable<Movimentacao>)pedidos);
            } catch (Exception ex) {
                // Any failure is logged and swallowed, so an error here never reaches the calling
                // handler.
                LoggerFactory.CreateLog().LogError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Both updates run on a new thread, so this handler returns before they finish and the
        /// caller cannot observe their outcome. They run in sequence on that thread. Each catches
        /// its own exceptions, so the delivery update still runs if the denial fails.
        /// </summary>
        public void Handle(InutilizouDocumentoAuxiliarVendaEvent domainEvent) {
            Thread thread = new Thread(() => {
                AtualizarMensagemRequisicaoExternaParaDenegado(domainEvent);
                AtualizarSituacaoEntregaSeExistir(domainEvent);
            });
            thread.Start();
        }

        private void AtualizarSituacaoEntregaSeExistir(InutilizouDocumentoAuxiliarVendaEvent domainEvent) {
            try {
                // Looks for a delivery, among all deliveries, whose movement reference is the
                // voided DAV.
                var entrega = _entregaDeliveryRepositoryRead.FindOne(EntregaDeliverySpecification.PorMovimentacaoReferencia(EntityBaseSpecification<EntregaDelivery>.All(), domainEvent.Entity.Id));
                if (HelperObject.IsNotNull(entrega)) {
                    // The cancellation reason is the DAV's history observation. If that is empty,
                    // IsEmptyUseNull turns it into null, so the fallback text is built from the
                    // entity's ToString and its situation description.
                    entrega.Cancelar(HelperString.IsEmptyUseNull(domainEvent.Entity.Historico.Observacao) ?? $"{domainEvent.Entity} {domainEvent.Entity.Situacao.Descricao}");
                    _entregaDeliveryRepositoryWrite.Update(entrega);
                }
            } catch (Exception ex) {
                LoggerFactory.CreateLog().LogError("Erro ao cancelar e", ex);
            }
        }

        /// <summary>
        /// Denies the external request linked to the voided DAV, if there is one, and saves it.
        /// Errors are logged and not rethrown.
        /// </summary>
        private void AtualizarMensagemRequisicaoExternaParaDenegado(InutilizouDocumentoAuxiliarVendaEvent domainEvent) {
            try {
                var requisicao = _requisicaoExternaRepositoryRead.FindOne(RequisicaoExternaSpecification.PorMovimentacaoReferencia(domainEvent.Entity.Id));

                if (HelperObject.IsNull(requisicao)) return;
                requisicao.Denegar();
                _requisicaoExternaRepositoryWrite.Update(requisicao);
            } catch (Exception ex) {
                LoggerFactory.CreateLog().LogError("Erro ao denegar MRE", ex);
            }
        }

        /// <summary>
        /// Voiding a pre-sale only writes the turnstile file with the Denegada event. The same
        /// settings checks apply as when a pre-sale is billed.
        /// </summary>
        public void Handle(InutilizouPreVendaEvent domainEvent) {
            EnviarArquivoPreVendaParaCatraca(domainEvent.Entity.Numero.ToString(), Evento.Denegada);
        }
    }

}
