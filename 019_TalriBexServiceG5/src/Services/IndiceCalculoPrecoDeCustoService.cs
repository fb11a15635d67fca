/*
 * Reads from Firebird the indices used to calculate cost price, through
 * CadastrosQuery.IndiceCalculoPrecoCusto and its projection mapper.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class IndiceCalculoPrecoDeCustoService : IIndiceCalculoPrecoDeCustoService
    {
        private readonly FirebirdContext _firebirdContext;

        public IndiceCalculoPrecoDeCustoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Each call builds a new MapperProjectionIndiceCalculoPrecoDeCusto, awaits the query
        /// through the readonly context set in the constructor, and returns the full mapped
        /// sequence.
        /// </summary>
        public async Task<IEnumerable<IndiceCalculoPrecoDeCusto>> ObterListaDeIndicesDeCalculoPrecoDeCusto()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.IndiceCalculoPrecoCusto, new MapperProjectionIndiceCalculoPrecoDeCusto());
        }
    }
}
