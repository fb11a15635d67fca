/*
 * Keeps the ObjetoDigiWeb sync records for plans of accounts up to date. Persisting a
 * UsuarioDigiWeb seeds one PlanoContaSincronizacao per active PlanoConta, but only if no plan
 * record exists yet. Persisting a PlanoConta, while a dashboard server address is loaded, adds
 * that plan's record or marks an existing one as not synchronized. Both paths run on a new
 * background thread and discard every exception, so the event's raiser neither waits for nor sees
 * the result.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PlanoContaDigiWebHandler : IDomainEventHandler<PersistiuUsuarioDomainEvent>, 
                                             IDomainEventHandler<PersistiuPlanoContaEvent>
    {
        #region Constructors

        /// <summary>
        /// Reads existing sync records, both to test whether seeding already happened and to find a
        /// single plan's record.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;
        /// <summary>
        /// Source of the plans copied into sync records during seeding.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;

        public PlanoContaDigiWebHandler(IRepositoryRead<ObjetoDigiWeb> repositoryRead, 
                                     IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite, 
                                     IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _planoContaRepositoryRead = planoContaRepositoryRead;
        }

        #endregion Constructors

        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            // Persisting any other kind of user has no effect on plan synchronization.
            if (domainEvent.Entity.IsNot<UsuarioDigiWeb>())
            {
                return;
            }

            SincronizarPlanoContas();
        }

        public void Handle(PersistiuPlanoContaEvent domainEvent)
        {
            // Without a loaded dashboard server address, plan changes are not tracked at all.
            if (DashboardEnderecoServidor.Carregar() == null)
            {
                return;
            }

            // The lambda captures domainEvent, so the thread reads the entity after Handle has
            // already returned.
            new Thread(() =>
            {
                try
                {
                    var planoContaSincronizao = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPlanoConta(EntityBaseSpecification<ObjetoDigiWeb>.All(), domainEvent.Entity.Id));

                    // When no record exists for this plan, a new one is added instead of flagged.
                    if (planoContaSincronizao.IsNull())
                    {
                        _repositoryWrite.Add(AdicionarPlanoContaSincronizacao(domainEvent.Entity));
                        return;
                    }

                    // An existing record is reused and flagged, so each plan keeps one record
                    // across repeated saves.
                    _repositoryWrite.Update(planoContaSincronizao.SetarNaoSincronizado());
                }
                catch (Exception) { }
            }).Start();
        }

        private void SincronizarPlanoContas()
        {
            new Thread(() =>
            {
                try
                {
                    // Seeding is one-shot: a single existing plan record, from either handler,
                    // makes this return without adding anything.
                    if (_repositoryRead.Find(ObjetoDigiWebSpecifications.PlanosConta(EntityBaseSpecification<ObjetoDigiWeb>.All())).Any())
                    {
                        return;
                    }

                    var planoContas = _planoContaRepositoryRead.Find(EntitySpecification<PlanoConta>.Ativo());

                    // Example: three active plans produce three records in one Add call; inactive
                    // plans get none.
                    _repositoryWrite.Add(planoContas.Select(AdicionarPlanoContaSincronizacao));
                }
                catch (Exception) { }
            }).Start();
        }

        /// <summary>
        /// The entity must carry an ObjectId Id or the cast throws; inside both threads that
        /// exception is swallowed.
        /// </summary>
        private PlanoContaSincronizacao AdicionarPlanoContaSincronizacao(IEntity entity)
        {
            return FluentFactory<PlanoContaSincronizacaoFactory>.Init().SetarPlanoContaId(((IEntity<ObjectId>)entity).Id).Criar();
        }
    }
}
