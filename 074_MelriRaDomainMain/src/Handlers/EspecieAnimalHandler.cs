/*
 * Seeds default animal species whenever a PersistiuEmitenteDomainEvent is handled. The handler
 * reads every stored species once, then adds each default description not already stored through
 * the write repository, so repeated events add nothing once all defaults exist.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class EspecieAnimalHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryBaseWrite<EspecieAnimal> _especieAnimalrepositoryWrite;
        private readonly IRepositoryRead<EspecieAnimal> _especieAnimalRepositoryRead;

        public EspecieAnimalHandler(IRepositoryBaseWrite<EspecieAnimal> especieAnimalrepositoryWrite, IRepositoryRead<EspecieAnimal> especieAnimalRepositoryRead)
        {
            _especieAnimalrepositoryWrite = especieAnimalrepositoryWrite;
            _especieAnimalRepositoryRead = especieAnimalRepositoryRead;
        }

        /// <summary>
        /// The event's contents are ignored; its arrival alone triggers the seeding.
        /// </summary>
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            IncluirRacasAnimaisPadrao();
        }

        /// <summary>
        /// Only the values are used, as descriptions; the integer keys play no part in matching or
        /// in the built entity.
        /// </summary>
        private static readonly Dictionary<int, string> RacasAnimais = new Dictionary<int, string>
        {
            { 0, "Canina" },
            { 1, "Felina" },
            { 2, "Outros" }
        };

        private void IncluirRacasAnimaisPadrao()
        {
            // Read once before the loop, so species added during this pass are not in this
            // snapshot.
            var especiesAnimaisCadastradas =
                _especieAnimalRepositoryRead.Find(EntityBaseSpecification<EspecieAnimal>.All());

            foreach (var racaAnimal in RacasAnimais)
            {
                var especieAnimal = EspecieAnimal.Criar()
                    .ComAtivo(true)
                    .ComDescricao(racaAnimal.Value)
                    .Build();

                // Matching is exact string equality on Descricao, so a stored "canina" would not
                // stop "Canina" from being added.
                if (especiesAnimaisCadastradas.Any(x => x.Descricao == racaAnimal.Value))
                    continue;

                _especieAnimalrepositoryWrite.Add(especieAnimal);
            }

        }
    }
}
