/*
 * Loads the list of sectors from Firebird by running the sector query through the injected context
 * with a projection mapper, and returns Setor objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class SetorService : ISetorService
    {
        private readonly FirebirdContext _firebirdContext;

        public SetorService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// A single query with a fresh mapper on each call. Rows come back in whatever order
        /// CadastrosQuery.Setor produces, because no sorting happens here.
        /// </summary>
        public async Task<IEnumerable<Objects.Setores.Setor>> ObterListaSetores()
        {
            return await _firebirdContext.QueryAsync<

                Objects.Setores.Setor
            >(CadastrosQuery.Setor, new MapperProjectionSetor());
        }
    }
}
