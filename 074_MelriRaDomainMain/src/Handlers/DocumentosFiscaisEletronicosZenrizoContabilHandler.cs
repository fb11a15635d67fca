/*
 * Keeps one ObjetoZenrizoContabil record per fiscal document, found by the document's Id through
 * ObjetoZenrizoContabilSpecifications.PorReferencia, in step with issuance, cancellation and
 * closing events. Issuance events build a new record through the fluent factory when none exists
 * for that reference, and otherwise mark the existing one with SetarNaoSincronizado and update it.
 * Cancellation, closing and contingency events go through the private Handle(ObjectId), which only
 * flags an existing record and never creates one. Each repository step runs on a newly started
 * thread that the caller does not wait for, and any exception on that thread is caught and
 * discarded.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.ZenrizoContabil;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// A single instance answers ten event types, and every Handle overload that writes does so
    /// from its own background thread.
    /// </summary>
    [DoNotVirtualize]
    public class DocumentosFiscaisEletronicosZenrizoContabilHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>,
        IDomainEventHandler<EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent>,
        IDomainEventHandler<EfetivouConhecimentoTransporteEletronicoEvent>,
        IDomainEventHandler<CancelouConhecimentoTransporteEletronicoEvent>,
        IDomainEventHandler<EfetivouManifestoEletronicoDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouManifestoEletronicoDocumentoFiscalEvent>,
        IDomainEventHandler<EncerrouManifestoEletronicoDocumentoFiscalEvent>,
        IDomainEventHandler<EfetivouCupomFiscalEletronicoEvent>,
        IDomainEventHandler<CancelouCupomFiscalEletronicoEvent>
    {
        /// <summary>
        /// Used only for FindOne by reference; the same instance is called from every thread this
        /// handler starts.
        /// </summary>
        private readonly IRepositoryRead<ObjetoZenrizoContabil> _repositoryRead;
        /// <summary>
        /// Receives Add for new records and Update for records flagged by SetarNaoSincronizado.
        /// </summary>
        private readonly IRepositoryBaseWrite<ObjetoZenrizoContabil> _repositoryWrite;


        public DocumentosFiscaisEletronicosZenrizoContabilHandler(
            IRepositoryRead<ObjetoZenrizoContabil> repositoryRead,
            IRepositoryBaseWrite<ObjetoZenrizoContabil> repositoryWrite)
        {
            this._repositoryRead = repositoryRead;
            this._repositoryWrite = repositoryWrite;
        }

        /// <summary>
        /// Returns at once; the type filter, key checks and write all happen later on the started
        /// thread.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // Only these six entity types continue; any other entity, including null,
                    // leaves without touching the repositories.
                    if (domainEvent.Entity.IsNot<NotaFiscalCompra>() &&
                        domainEvent.Entity.IsNot<NotaFiscalConsumidorEletronica>() &&
                        domainEvent.Entity.IsNot<NotaFiscalEletronicaEntrada>() &&
                        domainEvent.Entity.IsNot<NotaFiscalEletronicaSaida>() &&
                        domainEvent.Entity.IsNot<CupomFiscalEletronico>() &&
                        domainEvent.Entity.IsNot<NotaFiscalServico>())
                        return;

                    // A purchase note with a null or empty ChaveAcesso is skipped entirely, so no
                    // record is created or flagged for it.
                    if (domainEvent.Entity.Is<NotaFiscalCompra>())
                    {
                        var notaFiscalCompra = domainEvent.Entity.To<NotaFiscalCompra>();

                        var chaveAcesso = notaFiscalCompra != null ? notaFiscalCompra.ChaveAcesso : null;

                        if (string.IsNullOrEmpty(chaveAcesso))
                            return;
                    }

                    // Service notes follow the same rule: an empty ChaveAcesso ends the handling
                    // with no write.
                    if (domainEvent.Entity.Is<NotaFiscalServico>())
                    {
                        var notaFiscalServico = domainEvent.Entity.To<NotaFiscalServico>();

                        var chaveAcesso = notaFiscalServico != null ? notaFiscalServico.ChaveAcesso : null;

                        if (string.IsNullOrEmpty(chaveAcesso))
                            return;
                    }

                    // The entity must also be a DocumentoFiscal, since the factory below reads
                    // Numero, Modelo and ObterChaveAcesso from that type; if the cast yields null,
                    // nothing is written.
                    var documentoFiscal = domainEvent.Entity as DocumentoFiscal;

                    if (documentoFiscal == null)
                        return;

                    // The lookup uses the document's Id as the reference, so a second issuance
                    // event for the same document updates rather than adds.
                    var documentoZenrizoContabil = _repositoryRead.FindOne(ObjetoZenrizoContabilSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoContabil>.All(), documentoFiscal.Id));

                    // On a new record the date is DataHoraEntradaSaida for a NotaFiscalCompra and
                    // DataHoraEmissao for every other type, and the record is marked with
                    // SetarIsMovimentacao(true).
                    if (documentoZenrizoContabil == null)
                        _repositoryWrite.Add((ObjetoZenrizoContabil)FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory>.Init()
                            .SetarMovimentacaoReferencia(documentoFiscal.Id)
                            .SetarNumero(documentoFiscal.Numero)
                            .SetarData(documentoFiscal.Is<NotaFiscalCompra>() ?
                                    documentoFiscal.To<NotaFiscalCompra>().DataHoraEntradaSaida :
                                    documentoFiscal.DataHoraEmissao)
                            .SetarChaveAcesso(documentoFiscal.ObterChaveAcesso())
                            .SetarModelo(documentoFiscal.Modelo.Modelo)
                            .SetarEmpresaReferencia(documentoFiscal.EmpresaReferencia)
                            .SetarIsMovimentacao(true)
                            .Criar());
                    else
                        _repositoryWrite.Update((ObjetoZenrizoContabil)documentoZenrizoContabil.SetarNaoSincronizado());
                }
                catch (Exception) { }
            });
            // The thread is started and not joined, so exceptions never reach the event
            // dispatcher.
            thread.Start();
        }

        /// <summary>
        /// The cast and null check run on the caller's thread; only the repository work is moved to
        /// a new thread by the private Handle.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            var documentoFiscal = domainEvent.Entity as DocumentoFiscal;

            if (documentoFiscal == null)
                return;

            this.Handle(documentoFiscal.Id);
        }

        /// <summary>
        /// Shared by every cancellation, closing and contingency event: it looks up the record by
        /// reference and flags it as not synchronized.
        /// </summary>
        private void Handle(MongoDB.Bson.ObjectId referencia)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    var documentoZenrizoContabil = _repositoryRead.FindOne(ObjetoZenrizoContabilSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoContabil>.All(), referencia));

                    // When no record exists for the reference nothing is created, so a
                    // cancellation of a document never seen on issuance leaves no trace.
                    if (documentoZenrizoContabil == null)
                        return;

                    _repositoryWrite.Update((ObjetoZenrizoContabil)documentoZenrizoContabil.SetarNaoSincronizado());
                }
                catch (Exception) { }
            });
            thread.Start();
        }

        /// <summary>
        /// Unlike the other overloads, the null check runs inside a thread, and the call below
        /// starts a second thread, so this path uses two threads per event.
        /// </summary>
        public void Handle(EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent domainEvent)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // This event adds no record; it only re-flags an existing one through the
                    // private Handle.
                    var notaFiscal = domainEvent.Entity;

                    if (notaFiscal != null)
                        Handle(notaFiscal.Id);
                }
                catch (Exception) { }
            });
            thread.Start();
        }

        public void Handle(EfetivouConhecimentoTransporteEletronicoEvent domainEvent)
        {
            // A null entity is rejected on the caller's thread, before any thread is created.
            if (domainEvent.Entity == null)
                return;

            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // Looked up by the transport document's own Id, the same key used by its
                    // cancellation event.
                    var documentoZenrizoContabil = _repositoryRead.FindOne(ObjetoZenrizoContabilSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoContabil>.All(), domainEvent.Entity.Id));

                    // Modelo is the fixed string "67" when isOutrosServicos is true and "57"
                    // otherwise, and the record is flagged with
                    // SetarIsConhecimentoTransporteEletronico instead of SetarIsMovimentacao.
                    if (documentoZenrizoContabil == null)
                        _repositoryWrite.Add((ObjetoZenrizoContabil)FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory>.Init()
                            .SetarMovimentacaoReferencia(domainEvent.Entity.Id)
                            .SetarNumero(domainEvent.Entity.Numero)
                            .SetarData(domainEvent.Entity.DataHoraEmissao)
                            .SetarChaveAcesso(domainEvent.Entity.ChaveAcesso)
                            .SetarModelo(domainEvent.Entity.isOutrosServicos ? "67" : "57")
                            .SetarEmpresaReferencia(domainEvent.Entity.EmpresaReferencia)
                            .SetarIsConhecimentoTransporteEletronico(true)
                            .Criar());
                    else
                        _repositoryWrite.Update((ObjetoZenrizoContabil)documentoZenrizoContabil.SetarNaoSincronizado());
                }
                catch (Exception) { }
            });
            thread.Start();
        }

        public void Handle(CancelouConhecimentoTransporteEletronicoEvent domainEvent)
        {
            if (domainEvent.Entity == null)
                return;

            this.Handle(domainEvent.Entity.Id);
        }

        /// <summary>
        /// Builds records for manifests with Modelo fixed to "58" and the
        /// SetarIsManifestoEletronicoDocumentoFiscal flag; ChaveAcesso is taken straight from the
        /// entity.
        /// </summary>
        public void Handle(EfetivouManifestoEletronicoDocumentoFiscalEvent domainEvent)
        {
            if (domainEvent.Entity == null)
                return;

            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    var documentoZenrizoContabil = _repositoryRead.FindOne(ObjetoZenrizoContabilSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoContabil>.All(), domainEvent.Entity.Id));

                    if (documentoZenrizoContabil == null)
                        _repositoryWrite.Add((ObjetoZenrizoContabil)FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory>.Init()
                            .SetarMovimentacaoReferencia(domainEvent.Entity.Id)
                            .SetarNumero(domainEvent.Entity.Numero)
                            .SetarData(domainEvent.Entity.DataHoraEmissao)
                            .SetarChaveAcesso(domainEvent.Entity.ChaveAcesso)
                            .SetarModelo("58")
                            .SetarEmpresaReferencia(domainEvent.Entity.EmpresaReferencia)
                            .SetarIsManifestoEletronicoDocumentoFiscal(true)
                            .Criar());
                    else
                        _repositoryWrite.Update((ObjetoZenrizoContabil)documentoZenrizoContabil.SetarNaoSincronizado());

                }
                catch (Exception) { }
            });
            thread.Start();
        }

        /// <summary>
        /// Cancelling a manifest only flags its existing record as not synchronized.
        /// </summary>
        public void Handle(CancelouManifestoEletronicoDocumentoFiscalEvent domainEvent)
        {
            if (domainEvent.Entity == null)
                return;

            this.Handle(domainEvent.Entity.Id);
        }

        /// <summary>
        /// Closing a manifest is handled exactly like cancelling it: the existing record is
        /// flagged, never created or removed.
        /// </summary>
        public void Handle(EncerrouManifestoEletronicoDocumentoFiscalEvent domainEvent)
        {
            if (domainEvent.Entity == null)
                return;

            this.Handle(domainEvent.Entity.Id);
        }

        /// <summary>
        /// Builds records for electronic receipts; the key from ObterChaveAcesso is passed through
        /// HelperString.ApenasNumeros before storage, which no other path here does.
        /// </summary>
        public void Handle(EfetivouCupomFiscalEletronicoEvent domainEvent)
        {
            if (domainEvent.Entity == null)
                return;

            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // CupomFiscalEletronico is also accepted by the EfetivouDocumentoFiscalEvent
                    // overload; both paths search by the same Id, so whichever runs second finds
                    // the record and updates it.
                    var documentoZenrizoContabil = _repositoryRead.FindOne(ObjetoZenrizoContabilSpecifications.PorReferencia(EntityBaseSpecification<ObjetoZenrizoContabil>.All(), domainEvent.Entity.Id));

                    if (documentoZenrizoContabil == null)
                        _repositoryWrite.Add((ObjetoZenrizoContabil)FluentFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory>.Init()
                            .SetarMovimentacaoReferencia(domainEvent.Entity.Id)
                            .SetarNumero(domainEvent.Entity.Numero)
                            .SetarData(domainEvent.Entity.DataHoraEmissao)
                            .SetarChaveAcesso(HelperString.ApenasNumeros(domainEvent.Entity.ObterChaveAcesso()))
                            .SetarModelo(domainEvent.Entity.Modelo.Modelo)
                            .SetarEmpresaReferencia(domainEvent.Entity.EmpresaReferencia)
                            .SetarIsMovimentacao(true)
                            .Criar());
                    else
                        _repositoryWrite.Update((ObjetoZenrizoContabil)documentoZenrizoContabil.SetarNaoSincronizado());

                }
                catch (Exception) { }
            });
            thread.Start();
        }

        /// <summary>
        /// Like the other cancellations, it checks for null here and leaves the lookup and flagging
        /// to the private Handle.
        /// </summary>
        public void Handle(CancelouCupomFiscalEletronicoEvent domainEvent)
        {
            if (domainEvent.Entity == null)
                return;

            this.Handle(domainEvent.Entity.Id);
        }
    }
}
