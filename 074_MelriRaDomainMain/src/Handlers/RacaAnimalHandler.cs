/*
 * Makes sure a fixed catalogue of animal breeds exists each time an emitente is persisted. It
 * reads all stored breeds once, then walks the static dictionary and adds each breed whose
 * description is not already stored. Matching is by description text only, so running it again
 * adds nothing new. The read and write repositories are injected together and used only in that
 * order: read first, then write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class RacaAnimalHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        /// <summary>
        /// Used to add each missing breed one at a time.
        /// </summary>
        private readonly IRepositoryBaseWrite<RacaAnimal> _vRacaAnimalrepositoryWrite;
        /// <summary>
        /// Used once per event to load every stored breed for the duplicate check.
        /// </summary>
        private readonly IRepositoryRead<RacaAnimal> _vRacaAnimalRepositoryRead;

        /// <summary>
        /// Only the values are read. The integer keys play no part in matching or in what is
        /// stored. Because the values are distinct, no breed is added twice within one run.
        /// </summary>
        private static readonly Dictionary<int, string> Racas = new Dictionary<int, string>()
        {
            { 0,"Beagle"},
            { 1,"Bichon frisé"},
            { 2,"Boiadeiro australiano"},
            { 3,"Border collie"},
            { 4,"Boston terrier"},
            { 5,"Boxer"},
            { 6,"Buldogue francês"},
            { 7,"Buldogue inglês"},
            { 8,"Bull terrier"},
            { 9,"Cane corso"},
            {10,"Cavalier king charles spaniel"},
            {11,"Chihuahua"},
            {12,"Chow chow"},
            {13,"Cocker spaniel"},
            {14,"Dálmata"},
            {15,"Doberman"},
            {16,"Dogo argentino"},
            {17,"Dogue alemão"},
            {18,"Fila"},
            {19,"Golden retriever"},
            {20,"Husky siberiano"},
            {21,"Jack russell terrier"},
            {22,"Labrador retriever"},
            {23,"Lhasa apso"},
            {24,"Lulu da pomerânia"},
            {25,"Maltês"},
            {26,"Mastiff inglês"},
            {27,"Mastim tibetano"},
            {28,"Pastor alemão"},
            {29,"Pastor australiano"},
            {30,"Pastor de Shetland"},
            {31,"Pequinês"},
            {32,"Pinscher"},
            {33,"Pit bull"},
            {34,"Poodle"},
            {35,"Pug"},
            {36,"Rottweiler"},
            {37,"Schnauzer"},
            {38,"Shar-pei"},
            {39,"Shiba"},
            {40,"Shih tzu"},
            {41,"Staffordshire bull terrier"},
            {42,"Yorkshire"},
            {43,"British Shorthair"},
            {44,"Siamês"},
            {45,"Maine Coon"},
            {46,"Persa"},
            {47,"Himalaia"},
            {48,"Burmese"},
            {49,"Sphynx"},
            {50,"Ragdoll"},
            {51,"Angorá"}
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RacaAnimalHandler(IRepositoryBaseWrite<RacaAnimal> racaAnimalrepositoryWrite, IRepositoryRead<RacaAnimal> racaAnimalRepositoryRead)
        {
            _vRacaAnimalrepositoryWrite = racaAnimalrepositoryWrite;
            _vRacaAnimalRepositoryRead = racaAnimalRepositoryRead;
        }

        /// <summary>
        /// The event's data is not used. Receiving it is enough to start the seeding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            InserirRacasAnimaisPadrao();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InserirRacasAnimaisPadrao()
        {
            // Loaded once before the loop. Breeds added during the loop are not looked up again,
            // which causes no repeats because every description is distinct.
            IEnumerable<RacaAnimal> vRacasAnimais = _vRacaAnimalRepositoryRead.Find(EntityBaseSpecification<RacaAnimal>.All());

            foreach (var vRacaAnimal in Racas)
            {
                // Local copy of the loop item, captured by the lambda below.
                var vRacaAnimalm = vRacaAnimal;

                // Uses exact, case-sensitive string equality. A stored "beagle" does not match
                // "Beagle", so "Beagle" would still be added.
                if (vRacasAnimais.Any(a => a.Descricao == vRacaAnimalm.Value))
                    continue;

                // New breeds are created as active, with the dictionary value as their
                // description.
                RacaAnimal vRacaAnimalAdicio = Domain.Main.Aggregates.CadastrosAgg.RacasAnimais.RacaAnimal.Criar()
                    .ComAtivo(true)
                    .ComDescricao(vRacaAnimal.Value)
                    .Build();

                _vRacaAnimalrepositoryWrite.Add(vRacaAnimalAdicio);
            }
        }
    }
}
