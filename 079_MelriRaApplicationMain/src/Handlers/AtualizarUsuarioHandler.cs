/*
 * Turns the domain event raised after a Usuario is updated into an application-level
 * UsuarioAtualizadoAppEvent that carries the same entity. It then publishes that event through the
 * injected IEventPublisher, so application listeners need not subscribe to domain events.
 */
using MelriRa.Application.Main.Events;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.Handlers
{
    public class AtualizarUsuarioHandler : IDomainEventHandler<DepoisAtualizarEntityEvent<Usuario>>
    {

        private readonly IEventPublisher _eventPublisher;


        public AtualizarUsuarioHandler(IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
        }

        public void Handle(DepoisAtualizarEntityEvent<Usuario> domainEvent)
        {

            _eventPublisher.Publish(new UsuarioAtualizadoAppEvent(domainEvent.Entity));
        }

    }
}
