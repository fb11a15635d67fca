/*
 * Lists sectors by running the Setor builder through the Firebird context with
 * MapperProjectionSetor. Nothing is cached, so each call runs the query again and returns a new
 * sequence.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class SetorService : ISetorService
    {
        private readonly FirebirdContext _firebirdContext;

        public SetorService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Setores>> ObterListaDeSetores()
            => await _firebirdContext.QueryAsync<Setores>(CadastrosQuery.Setor, new MapperProjectionSetor());
    }
}
