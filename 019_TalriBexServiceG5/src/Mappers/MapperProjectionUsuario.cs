/*
 * Turns joined user rows into Usuario objects, excluding some accounts, and attaches each user's
 * permissions and person Id. Pessoa and Permissao objects are first pulled from all rows and
 * indexed by UsuarioId. Each kept user is then looked up in those indexes.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionUsuario : MapperProjection<Usuario>
    {
        private readonly MapperProjectionPessoa _mapperProjectionPessoa;
        private readonly Base.Usuarios.MapperProjectionPermissao _mapperProjectionPermissao;
        public MapperProjectionUsuario()
        {
            _mapperProjectionPessoa = new MapperProjectionPessoa();
            _mapperProjectionPermissao = new Base.Usuarios.MapperProjectionPermissao();
        }
        public override IEnumerable<Usuario> Map(IEnumerable<object[]> allObjs)
        {
            var usuarios = new List<Usuario>();

            var lookupPessoa = _mapperProjectionPessoa.Get(allObjs).ToLookup(p => p.UsuarioId);
            var lookupPermissoes = _mapperProjectionPermissao.Get(allObjs).ToLookup(u => u.UsuarioId);

            // Keeps rows whose leading Usuario has an Id above 2 and a NomeUsuario that is not
            // "admin" and passes IsNotNullOrEmpty, so an Id of 2 or less is dropped whatever the
            // name; then one row per Id, the first.
            var listaUsuarios = allObjs
                    .Where(x => ((Usuario)x[0]).Id > 2
                    && (((Usuario)x[0]).NomeUsuario != "admin")
                    && ((Usuario)x[0]).NomeUsuario.IsNotNullOrEmpty())
                    .GroupBy(x => ((Usuario)x[0]).Id)
                    .Select(x => x.FirstOrDefault());

            foreach (var objs in listaUsuarios)
            {
                var usuario = objs.To<Usuario>();

                // Senha is overwritten with the same literal for every mapped user, replacing any
                // value taken from the row.
                usuario.Senha = "admin";
                // Missing keys give empty sequences: a user without permissions gets an empty
                // list, and one with no Pessoa ends up with IdPessoa 0 through the
                // null-conditional and coalesce.
                usuario.Permissoes = lookupPermissoes[usuario.Id].ToList();
                usuario.IdPessoa = lookupPessoa[usuario.Id].FirstOrDefault()?.Id ?? 0;

                usuarios.Add(usuario);
            }

            return usuarios;
        }
    }
}
