/*
 * Keeps cost-center sync records in the ObjetoDigiWeb store in step with saved users and cost
 * centers. When a UsuarioDigiWeb is persisted and no cost-center record exists yet, it seeds one
 * record per active cost center. When a cost center is persisted and a dashboard server address
 * loads, it adds that cost center's record or flags the existing one as not synchronized. Each
 * handler returns at once and does the repository work on a new thread. Any exception in that
 * thread is caught and dropped.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using System.Linq;
    using MongoDB.Bson;
    using System.Threading;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
    using MelriRa.Domain.Core.Events;
    using MelriRa.Domain.Main.Events.CadastrosEv;
    using MelriRa.Domain.Main.Events.FinanceirosEv;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
    using System.Runtime.CompilerServices;
    using MelriRa.Infrastructure.Data.Core.Interfaces;

    [DoNotVirtualize]
    public class CentroCustoDigiWebHandler :
        IDomainEventHandler<PersistiuUsuarioDomainEvent>,
        IDomainEventHandler<PersistiuCentroCustoEvent>
    {
        /// <summary>
        /// Both worker threads share these injected repositories.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CentroCustoDigiWebHandler(
            Infrastructure.Data.Core.Interfaces.IRepositoryRead<ObjetoDigiWeb> repositoryRead,
            Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite,
            Infrastructure.Data.Core.Interfaces.IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            // Other user types return here without starting a thread.
            if (domainEvent.Entity.IsNot<UsuarioDigiWeb>())
                return;

            new Thread(
                delegate()
                {
                    try
                    {
                        // Seeding is skipped if even one cost-center record exists, so it only
                        // happens while the store has none.
                        var existeCentroCusto = _repositoryRead.Find(ObjetoDigiWebSpecifications.CentrosCusto(EntityBaseSpecification<ObjetoDigiWeb>.All())).Any();

                        if (existeCentroCusto)
                            return;

                        // The tree repository is cast to its plain read interface so that Find can
                        // apply the Ativo specification. For example, three active and two
                        // inactive cost centers yield three new records.
                        var centroCustos = ((IRepositoryRead<CentroCusto>)_centroCustoRepositoryRead).Find(EntitySpecification<CentroCusto>.Ativo());

                        // Select is lazy, so the records are built while Add enumerates the
                        // sequence.
                        _repositoryWrite.Add(centroCustos.Select<CentroCusto, CentroCustoSincronizacao>(CentroCustoSincronizacaoFor));
                    }
                    catch
                    {
                    }
                }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuCentroCustoEvent domainEvent)
        {
            // With no dashboard server address loaded, no sync record is touched.
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            new Thread(
            delegate()
            {
                try
                {
                    var centroCusto = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorCentroCusto(EntityBaseSpecification<ObjetoDigiWeb>.All(), ((EntityBase)(object)domainEvent.Entity).Id));

                    // A cost center with no record gets a new one; an existing record is reset to
                    // not synchronized instead of being duplicated.
                    if (centroCusto.IsNull())
                        _repositoryWrite.Add(CentroCustoSincronizacaoFor(domainEvent.Entity));
                    else
                        _repositoryWrite.Update(centroCusto.SetarNaoSincronizado());
                }
                catch
                {
                }
            }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static CentroCustoSincronizacao CentroCustoSincronizacaoFor(object a)
        {
            ObjectId centroCustoId = ((EntityBase)a).Id;

            return (CentroCustoSincronizacao)FluentFactory<CentroCustoSincronizacaoFactory>
                      .Init()
                      .SetarCentroCustoId(centroCustoId)
                      .Criar();
        }
    }
}
