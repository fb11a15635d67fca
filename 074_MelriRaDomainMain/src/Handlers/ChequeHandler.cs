/*
 * Keeps stored cheques in step with fiscal documents and installment settlements by handling five
 * domain events through a cheque read repository and a cheque write repository. Settlement events
 * go through one rule: a cheque not yet stored is added with its installment marked as settled,
 * and one already stored gets a settlement history entry. Making a fiscal document effective adds
 * the cheques of its non-cash installments. Cancelling a fiscal document deactivates those of its
 * cheques that are already stored.
 */
using System.Linq;

using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ChequeHandler :
        IDomainEventHandler<DepoisQuitarParcelaEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>,
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>
    {
        private readonly IRepositoryWrite<Cheque> repositoryWrite;
        private readonly IRepositoryRead<Cheque> chequeRepositoryRead;

        public ChequeHandler(IRepositoryWrite<Cheque> chequeRepositoryWrite, IRepositoryRead<Cheque> chequeRepositoryRead)
        {
            this.repositoryWrite = chequeRepositoryWrite;
            this.chequeRepositoryRead = chequeRepositoryRead;
        }

        /// <summary>
        /// Only cheques found in the repository are deactivated, and the stored copy is what gets
        /// updated. The user name and note come from the latest deactivation history entry on the
        /// event's copy of the cheque.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            if (!domainEvent.Entity.PagamentoRecebimento.Parcelas.Any(x => x.ContemCheque))
                return;

            // This is a deferred query, so it is evaluated again on each lookup inside the loop.
            var cheques = domainEvent.Entity.PagamentoRecebimento.Parcelas.Where(x => x.ContemCheque).Select(x => x.Cheque);

            foreach (var chequeBase in this.chequeRepositoryRead.GetIn(x => x.Id, cheques.Select(x => x.Id)))
            {
                var cheque = cheques.FirstOrDefault(x => x.Id.Equals(chequeBase.Id));

                if (cheque.IsNull())
                    continue;

                var historicoChequeDesativado = cheque.HistoricosCheque.LastOrDefault(x => x is HistoricoChequeDesativado) as HistoricoChequeDesativado;

                this.repositoryWrite.Update(chequeBase.Desativar(historicoChequeDesativado.NomeUsuario, historicoChequeDesativado.Observacao));
            }

        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            this.QuitarParcela(domainEvent.Parcela);
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // Cash installments are skipped. For example, with one cash and two deferred
            // installments that all carry cheques, only the two deferred cheques are added.
            var parcelas = domainEvent.Entity.PagamentoRecebimento.Parcelas.Where(x => !x.AVista);

            if (parcelas.Any(x => x.ContemCheque))
                this.repositoryWrite.Add(parcelas.Where(x => x.ContemCheque).Select(x => x.Cheque.AdicionarParcela(x)));
        }

        /// <summary>
        /// Gives the same add-or-update result as QuitarParcela, with the add and update branches
        /// in swapped order.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            if (domainEvent.Parcela.ContemCheque)
            {
                var cheque = this.chequeRepositoryRead.GetById(domainEvent.Parcela.Cheque.Id);

                if (cheque.IsNotNull())
                    this.repositoryWrite.Update(cheque.AdicionarHistoricoParcelaQuitada(domainEvent.Parcela.NomeUsuario, domainEvent.Parcela));
                else
                    this.repositoryWrite.Add(domainEvent.Parcela.Cheque.AdicionarParcelaQuitada(domainEvent.Parcela));
            }

        }

        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            this.QuitarParcela(domainEvent.Parcela);
        }

        /// <summary>
        /// Shared by both plain settlement events. Installments without a cheque are ignored.
        /// </summary>
        private void QuitarParcela(Parcela parcela)
        {
            if (!parcela.ContemCheque)
                return;

            // The repository lookup by the cheque's id decides between inserting the cheque from
            // the installment and appending settlement history to the stored one.
            var cheque = this.chequeRepositoryRead.GetById(parcela.Cheque.Id);

            if (cheque.IsNull())
                this.repositoryWrite.Add(parcela.Cheque.AdicionarParcelaQuitada(parcela));
            else
                this.repositoryWrite.Update(cheque.AdicionarHistoricoParcelaQuitada(parcela.NomeUsuario, parcela));
        }
    }
}
