/*
 * Contract for asynchronously fetching the list of Promocao records through ObterListaDeGrupos.
 */
using TalriBex.ServiceG5.Objects.Promocoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IPromocaoService
    {
        Task<IEnumerable<Promocao>> ObterListaDeGrupos();
    }
}
