/*
 * Keeps DigiWeb synchronization records for financial accounts. When a DigiWeb user is persisted,
 * a background thread seeds one ContaSincronizacao per active Conta, but only if no account
 * records exist yet. When a Conta is persisted and a dashboard server address is configured,
 * another thread adds that account's record or marks the existing one as not synchronized. Both
 * handlers return straight away without waiting for the thread.
 */
using System;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ContaDigiWebHandler : 
        IDomainEventHandler<PersistiuUsuarioDomainEvent>,
        IDomainEventHandler<PersistiuContaEvent>
    {
        private readonly IRepositoryRead<ObjetoDigiWeb> _readWriteSincronizacao;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _writeSincronizacao;
        private readonly IRepositoryRead<Conta> _readEntity;

        public ContaDigiWebHandler(IRepositoryRead<ObjetoDigiWeb> repositoryRead,
                                   IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite,
                                   IRepositoryRead<Conta> contaRepositoryRead)
        {
            _readWriteSincronizacao = repositoryRead;
            _writeSincronizacao = repositoryWrite;
            _readEntity = contaRepositoryRead;
        }

        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            // Only UsuarioDigiWeb users start the migration, and any other user type is ignored.
            if (domainEvent.Entity.IsNot<UsuarioDigiWeb>())
                return;

            // The migration runs on its own thread, so saving the user is not held up by reading
            // and writing every account.
            new Thread(NovaMigracao).Start();
        }

        public void Handle(PersistiuContaEvent domainEvent)
        {
            // With no dashboard server address loaded, there is nothing to synchronize with, so no
            // tracking record is created or changed.
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            new Thread(() => RealizarHistoricoPorConta(domainEvent)).Start();
        }

        private void RealizarHistoricoPorConta(PersistiuContaEvent domainEvent)
        {
            try
            {
                // Searches for the synchronization object tied to this account's Id, within every
                // ObjetoDigiWeb.
                var objeto = _readWriteSincronizacao.FindOne(ObjetoDigiWebSpecifications.PorConta(EntityBaseSpecification<ObjetoDigiWeb>.All(), domainEvent.Entity.Id));
                if (objeto.IsNull())
                {
                    _writeSincronizacao.Add(CriarContaSincronizacao(domainEvent.Entity));
                    return;
                }

                // An existing record is flagged as not synchronized again, so the changed account
                // is sent once more instead of getting a duplicate record.
                _writeSincronizacao.Update(objeto.SetarNaoSincronizado());
            }
            catch (Exception ex)
            {
            }
        }

        private void NovaMigracao()
        {
            try
            {
                // If any account synchronization record already exists, the migration counts as
                // done, so it runs at most once per data set.
                if (_readWriteSincronizacao.Find(ObjetoDigiWebSpecifications.Contas(EntityBaseSpecification<ObjetoDigiWeb>.All())).Any())
                    return;

                var entities = _readEntity.Find(EntitySpecification<Conta>.Ativo());

                // Adds one record per active Conta; when there are no active accounts, an empty
                // sequence is passed.
                _writeSincronizacao.Add(entities.Select(CriarContaSincronizacao));
            }
            catch (Exception ex)
            {
            }
        }

        private ContaSincronizacao CriarContaSincronizacao(IEntityVersao entity)
        {
            // The cast to IEntity<ObjectId> throws InvalidCastException for entities without an
            // ObjectId key, and the callers' catch blocks absorb that exception.
            return FluentFactory<ContaSincronizacaoFactory>.Init().SetarContaId(((IEntity<MongoDB.Bson.ObjectId>)entity).Id).Criar();
        }
    }
}
