/*
 * Pairs an awaitable build of PlanoConta items in Persistent wrappers with an awaitable save. The
 * build's result matches the save's parameter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarPlanoContaService
    {
        Task<IEnumerable<Persistent<PlanoConta>>> MontarListaPlanoContas();
        Task SalvarListaPlanoContas(IEnumerable<Persistent<PlanoConta>> planoContas);
    }
}
