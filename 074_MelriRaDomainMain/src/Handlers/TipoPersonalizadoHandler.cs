/*
 * On PersistiuEmitenteDomainEvent, loads every TipoPersonalizado and hands the whole set back to
 * the write repository's Update. Nothing from the event is read, so each persisted emitente
 * triggers the same full rewrite.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class TipoPersonalizadoHandler :
        IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryWrite<TipoPersonalizado> _repositoryWrite;
        private readonly IRepositoryRead<TipoPersonalizado> _repositoryRead;

        public TipoPersonalizadoHandler(IRepositoryWrite<TipoPersonalizado> repositoryWrite, IRepositoryRead<TipoPersonalizado> repositoryRead)
        {
            _repositoryWrite = repositoryWrite;
            _repositoryRead = repositoryRead;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // All() places no filter on the query, so the cost of this read and update grows with
            // the number of stored types.
            var tipos = _repositoryRead.Find(EntitySpecification<TipoPersonalizado>.All());
            _repositoryWrite.Update(tipos);
        }
    }
}
