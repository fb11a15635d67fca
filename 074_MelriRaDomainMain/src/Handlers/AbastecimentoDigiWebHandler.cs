/*
 * Keeps one ObjetoDigiWeb per PersistiuRegistroAbastecimentoDomainEvent entity: it adds one when
 * none exists, otherwise it marks the existing one as not synchronized. The repository work runs
 * on a separate thread.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Abastecimentos;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Threading;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class AbastecimentoDigiWebHandler : IDomainEventHandler<PersistiuRegistroAbastecimentoDomainEvent>
    {
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;

        public AbastecimentoDigiWebHandler(IRepositoryRead<ObjetoDigiWeb> repositoryRead, IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        public void Handle(PersistiuRegistroAbastecimentoDomainEvent domainEvent)
        {
            // When Carregar returns null, the event is ignored and nothing is added or updated.
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            // Any exception from the lookup or the write is caught inside the lambda, so none
            // reaches this thread.
            var thread = new Thread(() =>
            {
                try
                {
                    // The lookup uses the event entity's Id, so a later event for the same record
                    // finds the object already added.
                    var current = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorRegistroAbastecimento(EntityBaseSpecification<ObjetoDigiWeb>.All(), domainEvent.Entity.Id));

                    // A repeated event resets the existing object through SetarNaoSincronizado
                    // instead of adding a duplicate.
                    if (HelperObject.IsNull(current))
                        _repositoryWrite.Add(FluentFactory<AbastecimentoSincronizacaoFactory>
                            .Init()
                            .SetarRegistroAbastecimentoId(domainEvent.Entity.Id)
                            .Criar());
                    else
                        _repositoryWrite.Update(current.SetarNaoSincronizado());
                }
                catch (Exception)
                {
                }
            });

            // No Join follows, so Handle returns before the repository work has finished.
            thread.Start();
        }
    }
}
