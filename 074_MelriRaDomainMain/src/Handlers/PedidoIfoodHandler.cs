/*
 * Keeps iFood orders in step with the fiscal documents that reference them. When a fiscal document
 * takes effect, each iFood order it references is marked as invoiced under the user name from the
 * document's history. When the document is cancelled, that order's invoiced history is removed.
 * Both paths filter the document's referenced movements, load the matching orders by id through
 * the read repository, change them and save them in one update through the write repository.
 */
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PedidoIfoodHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IRepositoryWrite<PedidoIfood> _pedidoIfoodRepositoryWrite;
        private readonly IRepositoryEmpresaRead<PedidoIfood> _pedidoIfoodRepositoryRead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PedidoIfoodHandler(IRepositoryWrite<PedidoIfood> pedidoIfoodRepositoryWrite, IRepositoryEmpresaRead<PedidoIfood> pedidoIfoodRepositoryRead)
        {
            this._pedidoIfoodRepositoryWrite = pedidoIfoodRepositoryWrite;
            this._pedidoIfoodRepositoryRead = pedidoIfoodRepositoryRead;
        }
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // Only references of the iFood auxiliary document kind are kept, and their
            // MovimentacaoReferencia values serve as order ids.
            var pedidosIfoodId = domainEvent.Entity.MovimentacoesReferenciadas
                                        .Where(x => x is Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.IDocumentoAuxiliarReferenciadoIfood)
                                        .Select(x => (x.MovimentacaoReferencia)).ToListEmptyWhenNull();
            
            // With no iFood references there is nothing to load or save, so neither repository is
            // touched.
            if (pedidosIfoodId.IsEmpty())
                return;

            var pedidosIfoodReferenciados = _pedidoIfoodRepositoryRead.GetIn(x => x.Id, pedidosIfoodId);

            // The user recorded in the fiscal document's history is passed on as the name stored
            // with the invoicing.
            foreach (var pedidoIfood in pedidosIfoodReferenciados)
                pedidoIfood.Faturar(domainEvent.Entity.Historico.NomeUsuario);
            
            // All loaded orders are saved together in a single Update call.
            this._pedidoIfoodRepositoryWrite.Update(pedidosIfoodReferenciados);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            var pedidosIfoodId = domainEvent.Entity.MovimentacoesReferenciadas
                                        .Where(x => x is Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas.IDocumentoAuxiliarReferenciadoIfood)
										.Select(x => (x.MovimentacaoReferencia)).ToListEmptyWhenNull();

            if (pedidosIfoodId.IsEmpty())
                return;

            var pedidosIfoodReferenciados = _pedidoIfoodRepositoryRead.GetIn(x => x.Id, pedidosIfoodId);

            // On cancellation the orders are not invoiced; their invoiced history is cleared
            // instead.
            foreach (var pedidoIfood in pedidosIfoodReferenciados)
                pedidoIfood.RemoverHistoricoFaturado();

            this._pedidoIfoodRepositoryWrite.Update(pedidosIfoodReferenciados);            
        }
    }
}
