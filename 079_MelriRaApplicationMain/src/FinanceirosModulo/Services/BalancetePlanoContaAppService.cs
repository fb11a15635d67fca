/*
 * Specialises the trial balance for plan-of-accounts trees. Movements are tied to PlanoConta nodes
 * through their PlanoContaCodigo, and the plan-of-accounts flag is true. Everything else, from
 * loading the tree to projecting the DTO, comes from BalanceteBaseAppService.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class BalancetePlanoContaAppService : BalanceteBaseAppService<PlanoConta>, IBalancetePlanoContaAppService
    {
        public BalancetePlanoContaAppService(IRepositoryTreeRead<PlanoConta> repositoryTreeRead, IMovimentoContaRepositoryRead movimentoContaRepositoryRead) : base(repositoryTreeRead, movimentoContaRepositoryRead)
        {
        }

        protected override Expression<Func<MovimentoConta, string>> _fieldCodigoUnico
        {
            get
            {
                // Pairs with isPlanoConta being true, and both are passed together to the movement
                // query.
                return x => x.PlanoContaCodigo;
            }
        }

        protected override bool isPlanoConta
        {
            get
            {
                return true;
            }
        }
    }
}
