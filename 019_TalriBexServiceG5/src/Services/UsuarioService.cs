/*
 * Lists users by running the shared CadastrosQuery.Usuario builder against the injected Firebird
 * context and mapping the rows with MapperProjectionUsuario.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class UsuarioService : IUsuarioService
    {
        private readonly FirebirdContext _firebirdContext;

        public UsuarioService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Each call reads a new SqlSelect and creates a new mapper, so repeated calls share no
        /// query state inside this service.
        /// </summary>
        public async Task<IEnumerable<Usuario>> ObterListaDeUsuarios() => await _firebirdContext.QueryAsync(CadastrosQuery.Usuario, new MapperProjectionUsuario());
    }
}
