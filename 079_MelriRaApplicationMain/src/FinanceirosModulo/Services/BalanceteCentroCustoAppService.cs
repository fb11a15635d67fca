/*
 * Specialises the trial balance for cost-centre trees. Movements are tied to CentroCusto nodes
 * through their CentroCustoCodigo, and the plan-of-accounts flag is false. Loading, filtering and
 * projection all come from BalanceteBaseAppService.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class BalanceteCentroCustoAppService : BalanceteBaseAppService<CentroCusto>, IBalanceteCentroCustoAppService
    {

        public BalanceteCentroCustoAppService(IRepositoryTreeRead<CentroCusto> repositoryTreeRead, IMovimentoContaRepositoryRead movimentoContaRepositoryRead) : base(repositoryTreeRead, movimentoContaRepositoryRead)
        {
        }

        protected override Expression<Func<MovimentoConta, string>> _fieldCodigoUnico {
            get
            {
                // Changing this selector changes which movements land under each cost centre.
                return x => x.CentroCustoCodigo;
            }
        }

        protected override bool isPlanoConta
        {
            get
            {
                return false;
            }
        }
    }
}
