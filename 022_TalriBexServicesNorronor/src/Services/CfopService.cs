/*
 * Loads CFOP rows from Firebird once per service instance and returns the same filtered list on
 * later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Queries.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class CfopService : ICfopService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<TCfop> _cfops;

        public CfopService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<TCfop>> ObterListaDeCfops()
        {
            // _cfops stays null until the first load, so this check makes the query a one-time
            // fetch; an empty list still counts as loaded.
            if (_cfops.IsNotNull())
                return _cfops;

            var result = await _firebirdContext.QueryManyAsync<TCfop>(new CfopQuery().SqlQuery().CommandText);
            // Rows with CodigoCfop of zero or below are dropped, so codes 0 and 5102 yield only
            // 5102. ToList fixes the result, so the filter does not run again each time the cache
            // is read.
            _cfops = result.Where(g => g.CodigoCfop > 0).ToList();

            return _cfops;
        }
    }
}
