/*
 * When an electronic fiscal manifest is made effective, this handler finds the transport operation
 * identifier records tied to the manifest's road freight accounts and stamps each one with the
 * manifest's id. The lookup and update run on a new thread, so Handle returns before any record is
 * written. Any exception on that thread is caught and dropped, and the caller never sees it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class CodigoIdentificadorOperacaoTransporteHandler :
        IDomainEventHandler<EfetivouManifestoEletronicoDocumentoFiscalEvent>
    {
        /// <summary>
        /// The read repository finds the records and the write repository saves them after they
        /// change.
        /// </summary>
        private readonly IRepositoryRead<CodigoIdentificadorOperacaoTransporte> _codigoIdentificadorOperacaoTransporteRepositoryRead;
        private readonly IRepositoryWrite<CodigoIdentificadorOperacaoTransporte> _codigoIdentificadorOperacaoTransporteRepositoryWrite;

        public CodigoIdentificadorOperacaoTransporteHandler(
            IRepositoryRead<CodigoIdentificadorOperacaoTransporte> codigoIdentificadorOperacaoTransporteRepositoryRead,
            IRepositoryWrite<CodigoIdentificadorOperacaoTransporte> codigoIdentificadorOperacaoTransporteRepositoryWrite)
        {
            _codigoIdentificadorOperacaoTransporteRepositoryRead = codigoIdentificadorOperacaoTransporteRepositoryRead;
            _codigoIdentificadorOperacaoTransporteRepositoryWrite = codigoIdentificadorOperacaoTransporteRepositoryWrite;
        }

        public void Handle(EfetivouManifestoEletronicoDocumentoFiscalEvent domainEvent)
        {
            // With no entity there is no manifest id or freight data, so nothing is started.
            if (domainEvent.Entity == null)
            {
                return;
            }

            new Thread(delegate()
            {
                try
                {
                    // The Select is deferred, so Any and the foreach each enumerate ContasFrete
                    // again.
                    var contas = domainEvent.Entity.Modal.To<Rodoviario>().ContasFrete
                        .Select(x => x.CodigoResponsavel);
                    if (!contas.Any())
                        return;
                    foreach (var item in contas)
                    {
                        // Each responsible code is matched against IdOperacaoTransporte; codes
                        // with no record are skipped.
                        var codigoIdentificadorOperacaoTransporte = _codigoIdentificadorOperacaoTransporteRepositoryRead.GetOneBy(x => x.IdOperacaoTransporte, item);

                        if (codigoIdentificadorOperacaoTransporte.IsNotNull())
                        {
                            // The manifest id is stored as its string form.
                            codigoIdentificadorOperacaoTransporte.SetarManifestoEletronicoDocumentoFiscalReferencia(domainEvent.Entity.Id.ToString());

                            _codigoIdentificadorOperacaoTransporteRepositoryWrite.Update(codigoIdentificadorOperacaoTransporte);
                        }
                    }
                }
                catch (Exception)
                {
                    //ignored
                }
            }).Start();
        }
    }
}
