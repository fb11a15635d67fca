/*
 * Groups two asynchronous list fetches, one for PerfilConversao and one for UsuarioConversao; the
 * default here returns empty sequences for both.
 */
using TalriBex.Framework.Models.Cadastros.Usuarios;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IUsuarioAppService
    {
        Task<IEnumerable<PerfilConversao>> ObterListaPerfis();
        Task<IEnumerable<UsuarioConversao>> ObterListaDeUsuarios();
    }
}
