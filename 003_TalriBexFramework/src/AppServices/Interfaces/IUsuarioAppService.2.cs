/*
 * Declares two independent asynchronous queries, one for profile conversion records and one for
 * user conversion records; the interface sets no order between them.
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
