/*
 * Exposes the cost centers stored in Firebird, reading them with FinanceirosQuery.CentroCusto and
 * the matching projection mapper.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.CentrosCusto;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class CentroDeCustoService : ICentroDeCustoService
    {
        private readonly FirebirdContext _firebirdContext;

        public CentroDeCustoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// The context comes from the constructor and is readonly, so every call reuses it; a fresh
        /// MapperProjectionCentroDeCusto is built per call and the query result is returned as it
        /// comes back.
        /// </summary>
        public async Task<IEnumerable<CentroDeCusto>> ObterListaDeCentroDeCustos()
        {
            return await _firebirdContext.QueryAsync(FinanceirosQuery.CentroCusto, new MapperProjectionCentroDeCusto());
        }
    }
}
