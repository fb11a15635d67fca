/*
 * Contract for asynchronously fetching the list of conversion factors as FatorConversao records.
 */
using TalriBex.ServiceG5.Objects.FatoresConversao;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IFatorConversaoService
    {
        Task<IEnumerable<FatorConversao>> ObterListaDeFatoresConversao();
    }
}
