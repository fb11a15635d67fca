/*
 * Creates synchronization records in the ObjetoDigiWeb store when an account movement is added or
 * updated. A record is made for the movement and for the account, chart-of-accounts entry, cost
 * center and, where the movement has one, person it references. Each Handle does nothing when
 * DashboardEnderecoServidor.Carregar() returns null; otherwise it runs its steps on a new thread
 * and discards any exception. The Processar methods look up an existing record through
 * ObjetoDigiWebSpecifications and add one, built by the matching Criar helper, only when none is
 * found.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Threading;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class MovimentoContaDigiWebHandler:
        IDomainEventHandler<AdicionouMovimentoContaEvent>,
        IDomainEventHandler<AtualizouMovimentoContaEvent>
    {
        /// <summary>
        /// Both ObjetoDigiWeb repositories are used by every Processar method: the read side checks
        /// whether a record exists and the write side adds one.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite;
        /// <summary>
        /// The tree repositories are used only to turn a movement's unique code into the entity Id
        /// stored on the record.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead; 
        private readonly IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead; 

        public MovimentoContaDigiWebHandler(
            IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite,
            IRepositoryRead<ObjetoDigiWeb> repositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead)
        {
            this.repositoryRead = repositoryRead;
            this.repositoryWrite = repositoryWrite;
            this.planoContaRepositoryRead = planoContaRepositoryRead;
            this.centroCustoRepositoryRead = centroCustoRepositoryRead;
        }

        /// <summary>
        /// The event's caller is not blocked and never sees failures, because the work runs on its
        /// own thread. Unlike the update path, this adds the movement record without first checking
        /// for an existing one.
        /// </summary>
        public void Handle(AdicionouMovimentoContaEvent domainEvent)
        {
            if (DashboardEnderecoServidor.Carregar() == null) return;

            // The try/catch matters here: in .NET an unhandled exception on a thread ends the
            // process. A throw in any step skips every later step, including the movement record.
            new Thread(() =>
            {
                try
                {
                    ProcessarConta(domainEvent.Entity.ContaReferencia);
                    ProcessarPlanoConta(domainEvent.Entity.PlanoContaCodigo);
                    ProcessarCentroCusto(domainEvent.Entity.CentroCustoCodigo);
                    ProcessarPessoa(domainEvent.Entity);
                    repositoryWrite.Add(FluentFactory<MovimentoContaSincronizacaoFactory>.Init()
                        .SetarMovimentoContaId(domainEvent.Entity.Id)
                        .Criar());
                }
                catch
                {
                    // ignored
                }
            }).Start();
        }

        private void ProcessarConta(ObjectId contaId)
        {
            var contaAux = repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorConta(ObjetoDigiWebSpecifications.All(), contaId));
            if (contaAux.IsNull())
                repositoryWrite.Add(CriarConta(contaId));
        }
        /// <summary>
        /// Only movements implementing IMovimentoContaPessoaEspecie carry a PessoaReferencia; any
        /// other movement returns without touching the store.
        /// </summary>
        private void ProcessarPessoa(MovimentoConta movimentoContaSalvo)
        { 
            if (movimentoContaSalvo.IsNot<IMovimentoContaPessoaEspecie>())
                return;
            var pessoaAux = repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPessoa(ObjetoDigiWebSpecifications.All(), movimentoContaSalvo.To<IMovimentoContaPessoaEspecie>().PessoaReferencia));
            if (!pessoaAux.IsNull())
                return;
            repositoryWrite.Add(CriarPessoa(movimentoContaSalvo.To<IMovimentoContaPessoaEspecie>().PessoaReferencia));
        }
        /// <summary>
        /// The code is resolved first because records are keyed by Id. If GetByCodigoUnico yields
        /// null, planoConta.Id throws and the Handle catch ends the run before the cost center,
        /// person and movement steps.
        /// </summary>
        private void ProcessarPlanoConta(string codigoPlanoConta)
        { 
            var planoConta = planoContaRepositoryRead.GetByCodigoUnico(codigoPlanoConta);
            var planoContaAux = repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPlanoConta(ObjetoDigiWebSpecifications.All(), planoConta.Id));
            if (planoContaAux.IsNull())
                repositoryWrite.Add(CriarPlanoConta(planoConta.Id));
        }
        /// <summary>
        /// This is the same resolve-then-check sequence as ProcessarPlanoConta, applied to the cost
        /// center code.
        /// </summary>
        private void ProcessarCentroCusto(string centroCustoCodigoUnico)
        { 
            var centroCusto = centroCustoRepositoryRead.GetByCodigoUnico(centroCustoCodigoUnico);
            var centroCustoAux = repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorCentroCusto(ObjetoDigiWebSpecifications.All(), centroCusto.Id));
            if (centroCustoAux.IsNull())
                repositoryWrite.Add(CriarCentroCusto(centroCusto.Id));
        }

        /// <summary>
        /// Each Criar helper follows the same FluentFactory chain: Init, one Setar call with the
        /// referenced Id, then Criar.
        /// </summary>
        private PessoaSincronizacao CriarPessoa(ObjectId pessoaId)
        { 
            return FluentFactory<PessoaSincronizacaoFactory>.Init()
                .SetarPessoaId(pessoaId)
                .Criar();
        }

        private ContaSincronizacao CriarConta(ObjectId contaId)
        { 
            return FluentFactory<ContaSincronizacaoFactory>.Init()
                .SetarContaId(contaId)
                .Criar();
        }

        private PlanoContaSincronizacao CriarPlanoConta(ObjectId planoContaId)
        { 
            return FluentFactory<PlanoContaSincronizacaoFactory>.Init()
                .SetarPlanoContaId(planoContaId)
                .Criar();
        }
        private CentroCustoSincronizacao CriarCentroCusto(ObjectId centroCustoId)
        { 
            return FluentFactory<CentroCustoSincronizacaoFactory>.Init()
                .SetarCentroCustoId(centroCustoId)
                .Criar();
        }

        /// <summary>
        /// This runs the same dependency steps as the add handler. It then updates the movement's
        /// own record in place when one exists instead of adding a duplicate.
        /// </summary>
        public void Handle(AtualizouMovimentoContaEvent domainEvent)
        {
            if (DashboardEnderecoServidor.Carregar() == null) return;

            new Thread(() =>
            {
                try
                {
                    ProcessarConta(domainEvent.Entity.ContaReferencia);
                    ProcessarPlanoConta(domainEvent.Entity.PlanoContaCodigo);
                    ProcessarCentroCusto(domainEvent.Entity.CentroCustoCodigo);
                    ProcessarPessoa(domainEvent.Entity);
                    
                    // The lookup decides the branch: no record means this movement was never
                    // recorded, so a fresh one is added. Otherwise the found record is passed
                    // through SetarNaoSincronizado and written back with Update.
                    var syncAux = repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorMovimentacoConta(ObjetoDigiWebSpecifications.All(), domainEvent.Entity.Id));

                    if (syncAux.IsNull())
                    {
                        repositoryWrite.Add(FluentFactory<MovimentoContaSincronizacaoFactory>.Init()
                            .SetarMovimentoContaId(domainEvent.Entity.Id)
                            .Criar());
                    }
                    else
                        repositoryWrite.Update(syncAux.SetarNaoSincronizado());
                }
                catch
                {
                    // ignored
                }
            }).Start();
        }
    }
}
