using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.AppServices.Interfaces
{
    /// <summary>
    /// Reads the source's chart of accounts for migration.
    /// </summary>
    public interface IPlanoContaAppService
    {
        Task<IEnumerable<PlanoContaConversao>> ObterListaDePlanoDeContas();
    }
}
