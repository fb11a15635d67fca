/*
 * Declares a write-only repository operation that asynchronously adds a whole batch of account
 * movement domain objects in one call.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.DomainUtil.Repositories.Interfaces
{
    public interface IMovimentoContaConversorRepositoryWrite
    {
        Task AddAsync(IEnumerable<MovimentoConta> movimentosContas);
    }
}
