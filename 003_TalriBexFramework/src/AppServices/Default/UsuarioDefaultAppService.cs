/*
 * Implements both IUsuarioAppService methods with no lookup: each returns an already-completed
 * task holding an empty sequence, PerfilConversao for ObterListaPerfis and UsuarioConversao for
 * ObterListaDeUsuarios, so neither result is ever null.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Usuarios;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class UsuarioDefaultAppService : IUsuarioAppService
    {
        public Task<IEnumerable<PerfilConversao>> ObterListaPerfis()
        {
            return Task.FromResult(Enumerable.Empty<PerfilConversao>());
        }

        public Task<IEnumerable<UsuarioConversao>> ObterListaDeUsuarios()
        {
            return Task.FromResult(Enumerable.Empty<UsuarioConversao>());
        }
    }
}
