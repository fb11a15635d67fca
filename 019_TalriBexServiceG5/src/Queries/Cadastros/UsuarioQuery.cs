/*
 * Selects Usuario joined to Permissao and Pessoa by UsuarioId. Both are inner joins, so a user
 * lacking either is excluded, and a user with several permissions comes back once per permission.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Pessoas;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class UsuarioQuery : Query<Usuario>
    {
        public override SqlSelect<Usuario> SqlQuery()
        {
            return new SqlSelect<Usuario>()
                .InnerJoin<Usuario, Permissao>((us, perm) => us.Id == perm.UsuarioId)
                .InnerJoin<Usuario, Pessoa>((us, pessoa) => us.Id == pessoa.UsuarioId);
        }
    }
}
