/*
 * Keeps ObjetoDigiWeb sync records for payment methods up to date. When a DigiWeb user is
 * persisted, it creates records for all active payment methods, but only if none exist yet. When a
 * payment method is persisted, it adds that method's record, or marks the existing one as not
 * synchronized. All of this work runs on a new thread, and any exception there is caught and
 * discarded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualizeAttribute]
    public class FormaPagamentoDigWebHandler :
        IDomainEventHandler<PersistiuUsuarioDomainEvent>,
        IDomainEventHandler<PersistiuFormaPagamentoEvent>
    {
        private readonly IRepositoryRead<ObjetoDigiWeb> _readRepository;
        private readonly IRepositoryWrite<ObjetoDigiWeb> _writeRepository;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRead;

        public FormaPagamentoDigWebHandler(
            IRepositoryRead<ObjetoDigiWeb> repositoryRead,
            IRepositoryWrite<ObjetoDigiWeb> repositoryWrite,
            IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead)
        {
            _readRepository = repositoryRead;
            _writeRepository = repositoryWrite;
            _formaPagamentoRead = formaPagamentoRepositoryRead;
        }

        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            // Only a UsuarioDigiWeb starts the seeding. Any other user type returns here without
            // starting a thread.
            if (HelperObject.IsNot<UsuarioDigiWeb>(domainEvent.Entity))
                return;

            Iniciar(new Thread(Persistir));
        }

        public void Handle(PersistiuFormaPagamentoEvent domainEvent)
        {
            // When Carregar returns null, the handler returns here and no thread is started.
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            Iniciar(new Thread(() =>
            {
                try
                {
                    // The lookup is by payment method Id. A missing record means this method has
                    // never been sent, so a new record is added. An existing record is updated
                    // instead, so each method keeps at most the one record found here.
                    var regServidor = _readRepository.FindOne(ObjetoDigiWebSpecifications.PorFormaPagamento(EntityBaseSpecification<ObjetoDigiWeb>.All(), domainEvent.Entity.Id));
                    if (HelperObject.IsNull(regServidor))
                        _writeRepository.Add(FormaPagamento(domainEvent.Entity));
                    else
                        _writeRepository.Update(regServidor.SetarNaoSincronizado());
                }
                catch (System.Exception) { }
            }));
        }

        /// <summary>
        /// sempre usar Thread para não comprometer a execução principal
        /// </summary>
        private static void Iniciar(Thread thread)
        {
            // Start returns at once, and the caller continues while the repositories are used on
            // the new thread. No exception from that work reaches the caller.
            thread.Start();
        }

        private static FormaPagamentoSincronizacao FormaPagamento(FormaPagamento base_)
        {
            return FluentFactory<FormaPagamentoSincronizacaoFactory>.Init()
                .SetarFormaPagamentoId(base_.Id)
                .Criar();
        }

        private void Persistir()
        {
            // Returns as soon as any payment-method record exists, so active methods are seeded
            // only while none are stored. Later changes come from the PersistiuFormaPagamentoEvent
            // handler.
            try
            {
                //Se não tem nenhuma forma de pagamento
                if (_readRepository.Find(ObjetoDigiWebSpecifications.FormasPagamento(EntityBaseSpecification<ObjetoDigiWeb>.All())).Any())
                    return;

                IEnumerable<FormaPagamento> formasPagamento = _formaPagamentoRead.Find(EntitySpecification<FormaPagamento>.Ativo());
                _writeRepository.Add(formasPagamento.Select(FormaPagamento));
            }
            catch (System.Exception) { }
        }
    }
}
