/*
 * Contract for asynchronously fetching the list of users as Usuario records.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IUsuarioService
    {
        Task<IEnumerable<Usuario>> ObterListaDeUsuarios();
    }
}
