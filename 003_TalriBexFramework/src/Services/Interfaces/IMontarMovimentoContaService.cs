/*
 * Declares an async build of Persistent<MovimentoConta> items and an async save. Its parameter is
 * named contas, but it has the same MovimentoConta element type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarMovimentoContaService
    {
        Task<IEnumerable<Persistent<MovimentoConta>>> MontarListaMovimentosContas();
        Task SalvarListaMovimentosContas(IEnumerable<Persistent<MovimentoConta>> contas);
    }
}
