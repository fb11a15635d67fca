/*
 * Serves profiles and users from a user set cached per instance. ObterListaPerfis loads that set
 * on first use. ObterListaDeUsuarios reads the cached field without loading it, so it relies on an
 * earlier ObterListaPerfis call.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Usuarios;
using TalriBex.FrameworkG5.Projections.Usuarios;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class UsuarioAppService : IUsuarioAppService
    {
        private readonly IUsuarioService _usuarioService;
        private IEnumerable<Usuario> _usuarios;

        public UsuarioAppService(IUsuarioService usuarioService)
        {
            _usuarioService = usuarioService;
        }

        public async Task<IEnumerable<PerfilConversao>> ObterListaPerfis()
        {
            await CarregarUsuarios();
            
            // Permissions of all users are flattened into one sequence and passed together with
            // one (Id, NomeUsuario) pair per user.
            return PermissaoProjection.ProjectListModelAsConversao(_usuarios.SelectMany(u => u.Permissoes), _usuarios.Select(usuario => new KeyValuePair<int, string>(usuario.Id, usuario.NomeUsuario)));
        }

        public async Task<IEnumerable<UsuarioConversao>> ObterListaDeUsuarios()
        {
            // The projection runs on a thread-pool task through Task.Factory.StartNew and reads
            // _usuarios as it stands.
            return await Task.Factory.StartNew(() => { return UsuarioProjection.ProjectListModelAsConversao(_usuarios); });
        }

        #region Métodos privados
        private async Task CarregarUsuarios()
        {
            // Later calls reuse the cached users. A null result leaves the field null, so the next
            // call queries the service again.
            if (_usuarios == null)
                _usuarios = await _usuarioService.ObterListaDeUsuarios();
        }
        #endregion
    }
}
