/*
 * Keeps gift voucher records in step with payment installments and fiscal documents by reacting to
 * four domain events. Each handler checks the event and its payload for null on the caller's
 * thread, then starts a new thread. That thread loads the affected vouchers, changes each one and
 * saves it. Installment events act on the voucher ids of one installment whose payment kind is a
 * voucher. Fiscal document events gather voucher ids from every installment of the document's
 * payment. The two injected repositories are the only state the handlers share.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
	public class ValePresenteHandler :
		IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
		IDomainEventHandler<CancelouDocumentoFiscalEvent>,
		IDomainEventHandler<DepoisQuitarParcelaEvent>,
		IDomainEventHandler<DepoisEstornarParcelaEvent>
	{
		/// <summary>
		/// Reads go through this repository and every save goes through the write repository below.
		/// </summary>
		private readonly IRepositoryRead<ValePresente> _valePresenteRepositoryRead;
		private readonly IRepositoryWrite<ValePresente> _valePresenteRepositoryWrite;

		public ValePresenteHandler(
			IRepositoryRead<ValePresente> valePresenteRepositoryRead,
			IRepositoryWrite<ValePresente> valePresenteRepositoryWrite)
		{
			this._valePresenteRepositoryRead = valePresenteRepositoryRead;
			this._valePresenteRepositoryWrite = valePresenteRepositoryWrite;
		}

		/// <summary>
		/// Records the settlement on each voucher the installment names, storing the installment
		/// id, its document order and its settlement date. Returns before any thread starts when
		/// the event or its installment is null.
		/// </summary>
		public void Handle(DepoisQuitarParcelaEvent domainEvent)
		{
			if (HelperObject.IsNull(domainEvent)) return;
			if (HelperObject.IsNull(domainEvent.Parcela)) return;

			// Handle returns before any voucher is saved, so the caller cannot wait for the work
			// or see its errors.
			new Thread(() =>
			{
				try
				{
					// Installments paid another way are ignored. One installment can list several
					// voucher ids, and each is loaded and updated on its own.
					if (HelperObject.Is<EspeciePagamentoValePresente>(domainEvent.Parcela.EspeciePagamento))
					{
						foreach (ObjectId valePresenteId in HelperObject.To<EspeciePagamentoValePresente>(domainEvent.Parcela.EspeciePagamento)
							.ValePresenteId)
						{
							var valePresente = this._valePresenteRepositoryRead.GetById(valePresenteId);

							valePresente.RegistrarQuitacao(domainEvent.Parcela.Id, domainEvent.Parcela.ToDocumentoOrdem, domainEvent.Parcela.DataQuitacao);

							this._valePresenteRepositoryWrite.Update(valePresente);
						}
					}
				}
				catch (Exception ex)
				{
					// The exception is logged, not rethrown, because an unhandled exception on
					// this thread would end the process.
					LoggerFactory.CreateLog().LogError("Erro ao efetivar vale presente", ex);
				}
			}).Start();
		}

		/// <summary>
		/// Clears the settlement on each voucher named by the reversed installment.
		/// </summary>
		public void Handle(DepoisEstornarParcelaEvent domainEvent)
		{
			if (HelperObject.IsNull(domainEvent)) return;
			if (HelperObject.IsNull(domainEvent.Parcela)) return;

			new Thread(() =>
			{
				try
				{
					if (HelperObject.Is<EspeciePagamentoValePresente>(domainEvent.Parcela.EspeciePagamento))
					{
						foreach (ObjectId valePresenteId in HelperObject.To<EspeciePagamentoValePresente>(domainEvent.Parcela.EspeciePagamento)
							.ValePresenteId)
						{
							var valePresente = this._valePresenteRepositoryRead.GetById(valePresenteId);

							valePresente.RemoverQuitacao();

							this._valePresenteRepositoryWrite.Update(valePresente);
						}
					}
				}
				catch (Exception ex)
				{
					LoggerFactory.CreateLog().LogError("Erro ao estornar vale presente", ex);
				}
			}).Start();
		}

		/// <summary>
		/// When a fiscal document is finalized, registers its id, type, number and emission date on
		/// each voucher used in its installments.
		/// </summary>
		public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
		{
			if (HelperObject.IsNull(domainEvent)) return;
			if (HelperObject.IsNull(domainEvent.Entity)) return;

			new Thread(() =>
			{
				try
				{
					// OfType keeps only voucher payment kinds. For example, installments paid in
					// cash, voucher and voucher give two voucher kinds, and their id lists are
					// flattened into one GetIn query.
					var especiesValesPresente = domainEvent.Entity
						.PagamentoRecebimento.Parcelas
						.Select(p => p.EspeciePagamento)
						.OfType<EspeciePagamentoValePresente>();

					var valesPresente = this._valePresenteRepositoryRead
						.GetIn(p => p.Id, especiesValesPresente.SelectMany(p => p.ValePresenteId));

					foreach (ValePresente valePresente in valesPresente)
					{
						valePresente.RegistrarMovimentacao(domainEvent.Entity.Id, domainEvent.Entity.Tipo, domainEvent.Entity.Numero, domainEvent.Entity.DataHoraEmissao);

						// A voucher that produced a counter-voucher also activates it, finding the
						// child whose Documento equals ContraValeCriado.
						if (HelperString.IsNullOrEmpty(valePresente.ContraValeCriado)) continue;

						var valesPresenteFilho = this._valePresenteRepositoryRead.GetByFields(
							x => x.Documento.Equals(valePresente.ContraValeCriado))
							.FirstOrDefault();

						valesPresenteFilho.SetarAtivo(true);

						this._valePresenteRepositoryWrite.Update(valesPresenteFilho);
					}

					// One batch update saves the movement registered on every loaded voucher after
					// the loop.
					this._valePresenteRepositoryWrite.Update(valesPresente);
				}
				catch (Exception ex)
				{
					LoggerFactory.CreateLog().LogError("Erro ao efetivar vale presente", ex);
				}
			}).Start();
		}

		/// <summary>
		/// Cancelling a fiscal document removes the movement from each voucher in its installments,
		/// then saves them all in one batch.
		/// </summary>
		public void Handle(CancelouDocumentoFiscalEvent domainEvent)
		{
			if (HelperObject.IsNull(domainEvent)) return;
			if (HelperObject.IsNull(domainEvent.Entity)) return;

			new Thread(() =>
			{
				try
				{
					var especiesValesPresente = domainEvent.Entity
						.PagamentoRecebimento.Parcelas
						.Select(p => p.EspeciePagamento)
						.OfType<EspeciePagamentoValePresente>();

					var valesPresente = this._valePresenteRepositoryRead
						.GetIn(p => p.Id, especiesValesPresente.SelectMany(p => p.ValePresenteId));

					foreach (ValePresente valePresente in valesPresente)
					{
						valePresente.RemoverMovimentacao();
					}

					this._valePresenteRepositoryWrite.Update(valesPresente);
				}
				catch (Exception ex)
				{
					LoggerFactory.CreateLog().LogError("Erro ao estornar vale presente", ex);
				}
			}).Start();
		}
	}
}
