/*
 * Loads cost centres from Firebird once per service instance and keeps them in memory, so later
 * calls return the stored sequence without querying again. The raw CtoCusto rows pass through
 * CentroCustoLista, which turns them into the CentroCusto items that get cached.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceRalnora.Services
{
    public class CentroCustoService : ICentroCustoService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<CentroCusto> _centroCustos = Enumerable.Empty<CentroCusto>();
        public CentroCustoService(FirebirdContext firebirdContext)
            => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<CentroCusto>> ObterListaDeCentrosDeCusto()
        {
            // The cache counts as filled only when it holds items. An empty query result leaves it
            // empty, so every later call queries the database again.
            if (_centroCustos.Any())
                return _centroCustos;

            var centroCustoSql = new CentroCustoQuery().SqlQuery();
            var centroCustos = await _firebirdContext.QueryManyAsync<CtoCusto>(centroCustoSql.CommandText);
            var centroCustosLista = new CentroCustoLista();

            centroCustosLista.AdicionarCentrosCustos(centroCustos);
            _centroCustos = centroCustosLista.CentroCustos;

            return _centroCustos;
        }
    }
}
