/*
 * Declares an awaitable build of Persistent<Conta> wrappers and an awaitable save that takes that
 * same sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarContaService
    {
        Task<IEnumerable<Persistent<Conta>>> MontarListaContas();
        Task SalvarListaContas(IEnumerable<Persistent<Conta>> contas);
    }
}
