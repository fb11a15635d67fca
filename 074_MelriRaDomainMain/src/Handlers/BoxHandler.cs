/*
 * Makes sure a box described as "Sem box definido" exists whenever a PersistiuEmitenteDomainEvent
 * is handled. The handler reads the boxes and returns if one already has that description;
 * otherwise it builds one with the fluent factory and adds it through the write repository.
 */
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using BitwiseAttribute = MelriRa.Infrastructure.Crosscutting.Attribute.DoNotVirtualizeAttribute;
using EFactory = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes.BoxFactory;

namespace MelriRa.Domain.Main.Handlers
{
    [BitwiseAttribute]
    public class BoxHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryBaseWrite<Box> _boxRepositoryWrite;
        private readonly IRepositoryRead<Box> _boxRepositoryRead;

        public BoxHandler(IRepositoryBaseWrite<Box> boxRepositoryWrite, IRepositoryRead<Box> boxRepositoryRead)
        {
            _boxRepositoryWrite = boxRepositoryWrite;
            _boxRepositoryRead = boxRepositoryRead;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // Loads every box via the All specification and compares descriptions exactly, so
            // repeated events add no duplicate, but a description differing only in case or
            // spacing would not match.
            if (_boxRepositoryRead.Find(EntityBaseSpecification<Box>.All()).Any(x => x.Descricao == "Sem box definido"))
                return;

            // Only the description is set on the factory before Criar builds the entity.
            _boxRepositoryWrite.Add(
                FluentFactory<EFactory>.Init()
                                       .SetarDescricao("Sem box definido")
                                       .Criar());
        }
    }
}
