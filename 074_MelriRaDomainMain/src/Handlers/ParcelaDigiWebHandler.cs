/*
 * Reacts to seven parcel events by recording, on a background thread, which records of type
 * ObjetoDigiWeb must be synchronized. Each Handle passes the event's Parcela to
 * GerarSincronizacao, which runs the receipt or payment step, then the person, account,
 * cost-centre and account-plan steps, in that order. The receipt and payment steps add a record or
 * mark the existing one as not synchronized. The other four only add a record when none exists.
 * Every step first loads DashboardEnderecoServidor and does nothing when it is null, and the two
 * injected repositories are the only state the steps share.
 */
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using System;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Every Handle method has the same body, so all seven events lead to the same synchronization
    /// work and differ only in which event type delivers the parcel.
    /// </summary>
    [DoNotVirtualizeAttribute]
    public class ParcelaDigiWebHandler :
        IDomainEventHandler<DepoisEfetivarParcelaEvent>,
        IDomainEventHandler<DepoisCancelarParcelaEvent>,
        IDomainEventHandler<DepoisEstornarParcelaEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>,
        IDomainEventHandler<DepoisQuitarParcelaEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>
    {
        /// <summary>
        /// Used only to look for an existing record through ObjetoDigiWebSpecifications, starting
        /// each time from the All specification.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        /// <summary>
        /// Takes the new records built by the factory helpers, and the updates from
        /// SetarNaoSincronizado. It is called from the worker thread, not the thread that raised
        /// the event.
        /// </summary>
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;

        /// <summary>
        /// Both repositories are stored as given. Nothing here checks them for null, so a null
        /// repository only fails later, inside the worker thread.
        /// </summary>
        public ParcelaDigiWebHandler(IRepositoryRead<ObjetoDigiWeb> repositoryRead, IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        /// <summary>
        /// Hands the parcel on and returns at once, without waiting for the synchronization records
        /// to be written.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        /// <summary>
        /// Starts a new thread for each event, so two events for one parcel can run their lookups
        /// and inserts at the same time. The catch ends the thread quietly, so once a step throws,
        /// none of the steps after it run. For example, a failure in GerarPessoasES means no
        /// account, cost-centre or account-plan record is written for that event.
        /// </summary>
        private void GerarSincronizacao(Parcela parcela)
        {
            var thread = new Thread(() => 
                                       {
                                           try
                                           {
                                               parcela.ToDo<ParcelaRecebimento>(GerarRecebimentosES);
                                               parcela.ToDo<ParcelaPagamento>(GerarPagamentosSincronizacao);
                                               // These four steps take the parcel as a
                                               // ParcelaPersistencia. They read its person and
                                               // account references and the last entry of its
                                               // Historico.
                                               GerarPessoasES(parcela);
                                               GerarContasES(parcela);
                                               GerarCentroCustosES(parcela);
                                               GerarPlanosContasES(parcela);
                                           }

                                           catch (Exception){}
                                       });
                // The thread is not joined or kept, so the caller gets no result or exception from
                // it.
                thread.Start();
        }

        public void Handle(DepoisEfetivarParcelaEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        public void Handle(DepoisCancelarParcelaEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            GerarSincronizacao(domainEvent.Parcela);
        }

        private void GerarPagamentosSincronizacao(ParcelaPagamento parcelaPagamento)
        {
            // The server setting is loaded again in every step, so each step decides on its own
            // whether to continue.
            var servidorConfigurado = DashboardEnderecoServidor.Carregar();
            if (servidorConfigurado == null) return;

            var objetoExistente = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPagamento(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcelaPagamento.Id));
            // Add or refresh: for payment Id 5, the first event adds a PagamentoSincronizacao for
            // 5. A later event finds that record by PorPagamento and only marks it as not
            // synchronized, so at most one record per payment comes from this path.
            if (objetoExistente.IsNull())
            {
                var entity = GerarPagamentoSincronizacao(parcelaPagamento);
                _repositoryWrite.Add(entity);
            }
            else
            {
                // The value returned by SetarNaoSincronizado is what gets passed to Update.
                _repositoryWrite.Update(objetoExistente.SetarNaoSincronizado());
            }
        }

        private void GerarRecebimentosES(ParcelaRecebimento parcelaRecebimento)
        {
            var servidorConfigurado = DashboardEnderecoServidor.Carregar();
            if (servidorConfigurado == null) return;

            // Same add-or-refresh rule as the payment step, keyed by the receipt Id through
            // PorRecebimento.
            var objetoExistente = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorRecebimento(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcelaRecebimento.Id));
            if (objetoExistente.IsNull())
            {
                var entity = GerarRecebimentoSincronizacao(parcelaRecebimento);
                _repositoryWrite.Add(entity);
            }
            else
            {
                _repositoryWrite.Update(objetoExistente.SetarNaoSincronizado());
            }
        }
        
        private void GerarPessoasES(ParcelaPersistencia parcelaPersistencia)
        {
            var servidorConfigurado = DashboardEnderecoServidor.Carregar();
            if (servidorConfigurado == null) return;
            
            // Unlike receipts and payments, an existing person record is left untouched; only a
            // missing one is added.
            var objetoExistente = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPessoa(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcelaPersistencia.PessoaReferencia));
            if (objetoExistente.IsNull())
            {
                var entity = GerarPessoaSincronizacao(parcelaPersistencia);
                _repositoryWrite.Add(entity);
            }
        }
        
        private void GerarContasES(ParcelaPersistencia parcelaPersistencia)
        {
            var servidorConfigurado = DashboardEnderecoServidor.Carregar();
            if (servidorConfigurado == null) return;

            // Looked up by ContaReferencia and, as with people, added only when absent.
            var objetoExistente = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorConta(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcelaPersistencia.ContaReferencia));
            if (objetoExistente.IsNull())
            {
                var entity = GerarContaSincronizacao(parcelaPersistencia);
                _repositoryWrite.Add(entity);
            }
        }

        private void GerarPlanosContasES(ParcelaPersistencia parcelaPersistencia)
        {
            var servidorConfigurado = DashboardEnderecoServidor.Carregar();
            if (servidorConfigurado == null) return;

            // An empty Historico gives LastOrDefault null, and a last entry without a PlanoConta
            // is skipped. Both checks come before PlanoConta.Id is read here and again in
            // GerarPlanoContaSincronizacao.
            if(parcelaPersistencia.Historico.LastOrDefault().IsNull()) return;
            if(parcelaPersistencia.Historico.LastOrDefault().PlanoConta.IsNull()) return;
            
            // Keyed by the account plan of the most recent history entry only. Plans that appear
            // in earlier entries are not looked at.
            var objetoExistente = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPlanoConta(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcelaPersistencia.Historico.LastOrDefault().PlanoConta.Id));
            if (objetoExistente.IsNull())
            {
                var entity = GerarPlanoContaSincronizacao(parcelaPersistencia);
                _repositoryWrite.Add(entity);
            }
        }

        private void GerarCentroCustosES(ParcelaPersistencia parcelaPersistencia)
        {
            var servidorConfigurado = DashboardEnderecoServidor.Carregar();
            if (servidorConfigurado == null) return;

            // Same guards as the account-plan step, applied to CentroCusto of the last history
            // entry.
            if (parcelaPersistencia.Historico.LastOrDefault().IsNull()) return;
            if (parcelaPersistencia.Historico.LastOrDefault().CentroCusto.IsNull()) return;

            var objetoExistente = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorCentroCusto(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcelaPersistencia.Historico.LastOrDefault().CentroCusto.Id));
            if (objetoExistente.IsNull())
            {
                var entity = GerarCentroCustoSincronizacao(parcelaPersistencia);
                _repositoryWrite.Add(entity);
            }
        }

        #region Helpers Sincronizacao

        /// <summary>
        /// Each helper builds through its factory's Init, setter and Criar chain, then casts the
        /// result to the concrete type that the repository Add receives.
        /// </summary>
        private RecebimentoSincronizacao GerarRecebimentoSincronizacao(IEntityVersao recebimento)
        {
            var entity = RecebimentoSincronizacaoFactory
                .Init()
                .SetarRecebimentoId(recebimento.Id)
                .Criar();

            // The cast assumes Criar returns a RecebimentoSincronizacao; any other type would
            // throw InvalidCastException inside the worker thread.
            return (RecebimentoSincronizacao)entity;
        } 

        private PagamentoSincronizacao GerarPagamentoSincronizacao(IEntityVersao pagamento)
        {
            var entity = PagamentoSincronizacaoFactory
                .Init()
                .SetarPagamentoId(pagamento.Id)
                .Criar();

            return (PagamentoSincronizacao)entity;
        }

        private PessoaSincronizacao GerarPessoaSincronizacao(ParcelaPersistencia parcelaPersistencia)
        {
            var entity = PessoaSincronizacaoFactory
                .Init()
                .SetarPessoaId(parcelaPersistencia.PessoaReferencia)
                .Criar();

            return (PessoaSincronizacao)entity;
        }

        private ContaSincronizacao GerarContaSincronizacao(ParcelaPersistencia parcelaPersistencia)
        {
            var entity = ContaSincronizacaoFactory
                .Init()
                .SetarContaId(parcelaPersistencia.ContaReferencia)
                .Criar();

            return (ContaSincronizacao)entity;
        }
        /// <summary>
        /// Reads the last history entry again rather than receiving the Id. It relies on
        /// GerarPlanosContasES having already checked that the entry and its PlanoConta are not
        /// null.
        /// </summary>
        private PlanoContaSincronizacao GerarPlanoContaSincronizacao(ParcelaPersistencia parcelaPersistencia)
        {
            var entity = PlanoContaSincronizacaoFactory
                .Init()
                .SetarPlanoContaId(parcelaPersistencia.Historico.LastOrDefault().PlanoConta.Id)
                .Criar();

            return (PlanoContaSincronizacao)entity;
        }

        /// <summary>
        /// Like the account-plan helper, it depends on the null checks in GerarCentroCustosES for
        /// the last history entry and its CentroCusto.
        /// </summary>
        private CentroCustoSincronizacao GerarCentroCustoSincronizacao(ParcelaPersistencia parcelaPersistencia)
        {
            var entity = CentroCustoSincronizacaoFactory
                .Init()
                .SetarCentroCustoId(parcelaPersistencia.Historico.LastOrDefault().CentroCusto.Id)
                .Criar();

            return (CentroCustoSincronizacao)entity;
        }

        #endregion
    }
}
