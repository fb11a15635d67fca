/*
 * Declares an asynchronous call that returns a sequence of ContaConversao items.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IContaAppService
    {
        Task<IEnumerable<ContaConversao>> ObterListaDeContas();
    }
}
