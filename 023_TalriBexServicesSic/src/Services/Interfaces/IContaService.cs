/*
 * Asynchronously loads the accounts that installments are matched to through Bca_codigo.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesSic.Objects.PagarReceber;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IContaService
    {
        Task<IEnumerable<Conta>> ObterContas();
    }
}
