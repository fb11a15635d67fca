/*
 * Records that a person's financial data changed whenever one of seven parcel events fires:
 * DepoisEfetivarParcelaEvent, DepoisCancelarParcelaEvent, DepoisEstornarParcelaEvent and four
 * settlement (Quitar) variants. Every Handle overload passes the event's Parcela to
 * AtualizarVersaoPessoa. That method overwrites the referenced Pessoa's Versao field with the
 * current clock. Any failure is logged and swallowed, so the event still counts as handled.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MongoDB.Bson;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PessoaMobileHandler : IDomainEventHandler<DepoisEfetivarParcelaEvent>, IDomainEventHandler<DepoisCancelarParcelaEvent>, IDomainEventHandler<DepoisEstornarParcelaEvent>, IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>, IDomainEventHandler<DepoisQuitarParcelaEvent>, IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>, IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>
    {
        /// <summary>
        /// Only a single-field update on Pessoa is issued through this repository; the person is
        /// never loaded.
        /// </summary>
        private readonly IRepositoryWrite<Pessoa> _pessoaRepositoryWrite;

        public PessoaMobileHandler(IRepositoryWrite<Pessoa> pessoaRepositoryWrite)
        {
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
        }

        public void Handle(DepoisEfetivarParcelaEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }

        public void Handle(DepoisCancelarParcelaEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }

        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }

        /// <summary>
        /// Shared by every Handle overload.
        /// </summary>
        private void AtualizarVersaoPessoa(ParcelaPersistencia a)
        {
            try
            {
                // Parcels with no linked person leave nothing to update, so no write is attempted.
                if (a.PessoaReferencia.IsDefaultOrEmpty())
                {
                    return;
                }

                // Versao becomes a TimeSpan whose tick count equals the local clock's
                // DateTime.Now.Ticks. Each change thus stamps a larger value than the previous one
                // unless the local clock moves backwards.
                _pessoaRepositoryWrite.AtualizarCampo(a.PessoaReferencia, item => item.Versao, TimeSpan.FromTicks(DateTime.Now.Ticks));
            }
            catch (Exception ex)
            {
                // Errors from the lookup or the write are only logged here and never rethrown, so
                // a failed version bump does not interrupt the caller that raised the event.
                LoggerFactory.CreateLog().LogError(string.Format("PessoaMobileHandler.AtualizarVersaoPessoa: {0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// Card and digital-wallet settlement takes the same path as the other parcel events.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            AtualizarVersaoPessoa(domainEvent.Parcela);
        }
    }
}
