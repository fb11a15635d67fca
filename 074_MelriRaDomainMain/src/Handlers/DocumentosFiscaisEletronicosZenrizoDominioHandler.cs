/*
 * Keeps one ObjetoZenrizoDominio record per fiscal document (NFC-e, NF-e entry and exit, CF-e,
 * CT-e) in step with domain events that finalize or cancel that document. When a document is
 * finalized, the handler first checks ZenrizoDominioValido in the company's configuration. It then
 * looks up the record whose reference is the document's Id: if none exists it adds one built by
 * the factory, and if one exists it updates it after Limpar(). Cancellation reuses the same lookup
 * but only updates an existing record, and it skips the configuration check. Repository work runs
 * on a new thread per event, and exceptions there are swallowed, so callers never see a result or
 * a failure.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.ZenrizoDominio;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging.Interface;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Threading;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Implements eight event handlers. The three injected fields are assigned once here and then
    /// read by every worker thread that any Handle method starts.
    /// </summary>
    [DoNotVirtualize]
    public class DocumentosFiscaisEletronicosZenrizoDominioHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
                                                                     IDomainEventHandler<CancelouDocumentoFiscalEvent>,
                                                                     IDomainEventHandler<EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent>,
                                                                     IDomainEventHandler<EfetivouConhecimentoTransporteEletronicoEvent>,
                                                                     IDomainEventHandler<CancelouConhecimentoTransporteEletronicoEvent>,
                                                                     IDomainEventHandler<EfetivouCupomFiscalEletronicoEvent>,
                                                                     IDomainEventHandler<CancelouCupomFiscalEletronicoEvent>,
                                                                     IDomainEventHandler<EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent>
    {
        /// <summary>
        /// Used by every handler to find the record whose reference equals the document's Id.
        /// </summary>
        private readonly IRepositoryRead<ObjetoZenrizoDominio> areaObjetosZenrizoDominioRepository;        
        private readonly IRepositoryBaseWrite<ObjetoZenrizoDominio> areaObjetosZenrizoDominioRepositoryWrite;
        /// <summary>
        /// Read with the company reference as a string, and only on the finalize paths, to decide
        /// whether a record is written at all.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public DocumentosFiscaisEletronicosZenrizoDominioHandler(IRepositoryRead<ObjetoZenrizoDominio> repositoryRead,
                                                                 IRepositoryBaseWrite<ObjetoZenrizoDominio> repositoryWrite,
                                                                 IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            areaObjetosZenrizoDominioRepository = repositoryRead;
            areaObjetosZenrizoDominioRepositoryWrite = repositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        /// <summary>
        /// Finalization of a generic fiscal document: it filters by concrete type, skips
        /// contingency documents, then delegates to SincronizarDocumentoFiscal on a separate
        /// thread.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // A plain Thread is a foreground thread by default, so the process stays alive until
            // this work finishes; Handle itself returns as soon as Start is called.
            new Thread(() =>
            {
                try
                {
                    // Only these four concrete types continue; any other entity type makes the
                    // thread end here without touching the repositories.
                    if (domainEvent.Entity.IsNot<NotaFiscalConsumidorEletronica>() &&
                        domainEvent.Entity.IsNot<NotaFiscalEletronicaEntrada>() &&
                        domainEvent.Entity.IsNot<NotaFiscalEletronicaSaida>() &&
                        domainEvent.Entity.IsNot<CupomFiscalEletronico>())
                    {
                        return;
                    }
                    // Documents whose Situacao is Contingencia are left to the contingency event
                    // handler below. A null result from To<DocumentoFiscal> does not stop
                    // processing here.
                    DocumentoFiscal documentoFiscal = domainEvent.Entity.To<DocumentoFiscal>();
                    if (!documentoFiscal.IsNull() && documentoFiscal.Situacao.Is<Contingencia>()) return;
                    // Re-read with an as-cast, so an entity that is not a DocumentoFiscal becomes
                    // null and is rejected on the next check.
                    documentoFiscal = domainEvent.Entity as DocumentoFiscal;

                    if (documentoFiscal.IsNull()) return;

                    SincronizarDocumentoFiscal(documentoFiscal);
                }
                catch (Exception ex)
                {
                    // NÃO FAZ NADA PORQUE O HANDLE ESTÁ EM THREAD SEPARADA;
                }
            }).Start();            
        }

        /// <summary>
        /// Runs on the caller's worker thread, with no thread of its own. If the configuration
        /// lookup throws, the exception reaches the caller's catch block and nothing is written.
        /// </summary>
        private void SincronizarDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            ObjetoZenrizoDominio areaObjetoZenrizoDominio;
            // If the company's flag is false, the method returns without any lookup or write.
            if (!_configuracaoRepositoryRead.Get(documentoFiscal.EmpresaReferencia.ToString()).Geral.ZenrizoDominioValido) return;

            // The document's Id is the link between the record and the document, so it works as
            // the key for add-or-update.
            areaObjetoZenrizoDominio = areaObjetosZenrizoDominioRepository.FindOne(ObjetoZenrizoDominioSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoDominio>.All(), documentoFiscal.Id));

            if (areaObjetoZenrizoDominio.IsNull())
            {
                // First sight of the document: it stores the access key reduced to digits by
                // ApenasNumeros, takes the model from the document's Modelo, and marks the record
                // with SetarIsMovimentacao(true).
                areaObjetosZenrizoDominioRepositoryWrite.Add(FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory>.Init()
                                                                        .SetarReferencia(documentoFiscal.Id)
                                                                        .SetarNumero(documentoFiscal.Numero)
                                                                        .SetarData(documentoFiscal.DataHoraEmissao)
                                                                        .SetarChaveAcesso(documentoFiscal.ObterChaveAcesso().ApenasNumeros())
                                                                        .SetarModelo(documentoFiscal.Modelo.Modelo)
                                                                        .SetarEmpresaReferencia(documentoFiscal.EmpresaReferencia)
                                                                        .SetarIsMovimentacao(true)
                                                                        .Criar());
            }
            else
            {
                // If a record already exists, a new one is not added; the existing one is written
                // back after Limpar().
                areaObjetosZenrizoDominioRepositoryWrite.Update(areaObjetoZenrizoDominio.Limpar());
            }
        }

        /// <summary>
        /// Cancellation runs the null check on the calling thread, and the lookup and write happen
        /// on the worker thread started by LimparObjetoZenrizoDominio.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            DocumentoFiscal documentoFiscal;

            documentoFiscal = domainEvent.Entity as DocumentoFiscal;

            if (documentoFiscal.IsNull())
            {
                return;
            }

            // Unlike finalization, this path does not read ZenrizoDominioValido.
            LimparObjetoZenrizoDominio(documentoFiscal.Id);
        }

        /// <summary>
        /// Shared by the NF, CT-e and CF-e cancellation handlers. It never creates a record, so
        /// cancelling a document that was never synced changes nothing.
        /// </summary>
        private void LimparObjetoZenrizoDominio(ObjectId referencia)
        {
            new Thread(() =>
            {
                try
                {
                    ObjetoZenrizoDominio areaObjetoZenrizoDominio = areaObjetosZenrizoDominioRepository.FindOne(ObjetoZenrizoDominioSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoDominio>.All(), referencia));

                    // If no record matches the reference, the thread ends quietly.
                    if (!areaObjetoZenrizoDominio.IsNull())
                    {
                        areaObjetosZenrizoDominioRepositoryWrite.Update(areaObjetoZenrizoDominio.Limpar());
                    }
                }
                catch (Exception ex)
                {
                    // NÃO FAZ NADA PORQUE O HANDLE ESTÁ EM THREAD SEPARADA;
                }
            }).Start();
        }

        /// <summary>
        /// Contingency NFC-e goes straight to SincronizarDocumentoFiscal with no type filter and no
        /// Contingencia check, so it covers the documents the first handler skips.
        /// </summary>
        public void Handle(EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent domainEvent)
        {
            new Thread(() =>
            {
                try
                {
                    NotaFiscal notaFiscal = domainEvent.Entity as NotaFiscal;

                    if (notaFiscal.IsNull()) return;

                    SincronizarDocumentoFiscal(notaFiscal);
                }
                catch (Exception ex)
                {
                    // NÃO FAZ NADA PORQUE O HANDLE ESTÁ EM THREAD SEPARADA;
                }
            }).Start();
            
        }

        /// <summary>
        /// The CT-e path writes its sync steps inline instead of calling
        /// SincronizarDocumentoFiscal, because the record is built from different fields. A null
        /// entity is rejected before any thread is created.
        /// </summary>
        public void Handle(EfetivouConhecimentoTransporteEletronicoEvent domainEvent)
        {            
            if (domainEvent.Entity.IsNull())
            {
                return;
            }
            new Thread(() =>
            {
                try
                {
                    ObjetoZenrizoDominio areaObjetoZenrizoDominio;
                    // This is the configuration gate on ZenrizoDominioValido, checked before any
                    // lookup.
                    if (_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString()).Geral.ZenrizoDominioValido.IsNot()) return;

                    areaObjetoZenrizoDominio = areaObjetosZenrizoDominioRepository.FindOne(ObjetoZenrizoDominioSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoDominio>.All(), domainEvent.Entity.Id));

                    if (areaObjetoZenrizoDominio.IsNull())
                    {
                        // The CT-e access key is stored as given, without ApenasNumeros. The model
                        // is fixed by isOutrosServicos: true gives "67" and false gives "57". The
                        // record is flagged with SetarIsConhecimentoTransporteEletronico instead
                        // of SetarIsMovimentacao.
                        areaObjetosZenrizoDominioRepositoryWrite.Add(FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory>.Init()
                                                                                    .SetarReferencia(domainEvent.Entity.Id)
                                                                                    .SetarNumero(domainEvent.Entity.Numero)
                                                                                    .SetarData(domainEvent.Entity.DataHoraEmissao)
                                                                                    .SetarChaveAcesso(domainEvent.Entity.ChaveAcesso)
                                                                                    .SetarModelo(domainEvent.Entity.isOutrosServicos ? "67" : "57")
                                                                                    .SetarEmpresaReferencia(domainEvent.Entity.EmpresaReferencia)
                                                                                    .SetarIsConhecimentoTransporteEletronico(true)
                                                                                    .Criar());

                        // Returning here keeps a newly added record from also going through the
                        // Limpar/Update branch.
                        return;
                    }

                    areaObjetosZenrizoDominioRepositoryWrite.Update(areaObjetoZenrizoDominio.Limpar());
                }
                catch (Exception ex)
                {
                    // NÃO FAZ NADA PORQUE O HANDLE ESTÁ EM THREAD SEPARADA;
                }
            }).Start();

        }
        /// <summary>
        /// Cancels a CT-e by reusing the shared lookup-and-update-only routine; a null entity never
        /// starts a thread.
        /// </summary>
        public void Handle(CancelouConhecimentoTransporteEletronicoEvent domainEvent)
        {
            if (domainEvent.Entity.IsNull())
            {
                return;
            }

            LimparObjetoZenrizoDominio(domainEvent.Entity.Id);
        }

        /// <summary>
        /// The CF-e path builds the same record as SincronizarDocumentoFiscal, but it reads the
        /// typed entity directly, and the null check happens before the thread starts.
        /// </summary>
        public void Handle(EfetivouCupomFiscalEletronicoEvent domainEvent)
        {
            if (domainEvent.Entity.IsNull())
            {
                return;
            }
            new Thread(() =>
            {
                try
                {
                    ObjetoZenrizoDominio areaObjetoZenrizoDominio;

                    if (_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString()).Geral.ZenrizoDominioValido.IsNot())
                    {
                        return;
                    }

                    areaObjetoZenrizoDominio = areaObjetosZenrizoDominioRepository.FindOne(ObjetoZenrizoDominioSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoDominio>.All(), domainEvent.Entity.Id));

                    if (areaObjetoZenrizoDominio.IsNull())
                    {
                        // As with the generic documents, the access key is reduced to digits and
                        // the record is flagged as a movimentacao.
                        areaObjetosZenrizoDominioRepositoryWrite.Add(FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory>.Init()
                                                                                .SetarReferencia(domainEvent.Entity.Id)
                                                                                .SetarNumero(domainEvent.Entity.Numero)
                                                                                .SetarData(domainEvent.Entity.DataHoraEmissao)
                                                                                .SetarChaveAcesso(domainEvent.Entity.ObterChaveAcesso().ApenasNumeros())
                                                                                .SetarModelo(domainEvent.Entity.Modelo.Modelo)
                                                                                .SetarEmpresaReferencia(domainEvent.Entity.EmpresaReferencia)
                                                                                .SetarIsMovimentacao(true)
                                                                                .Criar());
                        return;
                    }

                    areaObjetosZenrizoDominioRepositoryWrite.Update(areaObjetoZenrizoDominio.Limpar());
                }
                catch (Exception ex)
                {
                    // NÃO FAZ NADA PORQUE O HANDLE ESTÁ EM THREAD SEPARADA;
                }
            }).Start();           
        }
        /// <summary>
        /// Cancels a CF-e with the same update-only routine as the other cancellations.
        /// </summary>
        public void Handle(CancelouCupomFiscalEletronicoEvent domainEvent)
        {
            if (domainEvent.Entity.IsNull())
            {
                return;
            }

            LimparObjetoZenrizoDominio(domainEvent.Entity.Id);
        }

        /// <summary>
        /// Offline PDV NFC-e: the entity is already typed as NotaFiscal, so no cast or contingency
        /// check applies before the shared sync routine.
        /// </summary>
        public void Handle(EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent domainEvent)
        {
            new Thread(() =>
            {
                try
                {
                    NotaFiscal notaFiscal = domainEvent.Entity;

                    if (notaFiscal.IsNull()) return;

                    SincronizarDocumentoFiscal(notaFiscal);
                }
                catch (Exception ex)
                {
                    // NÃO FAZ NADA PORQUE O HANDLE ESTÁ EM THREAD SEPARADA;
                }
            }).Start();
        }
    }
}
