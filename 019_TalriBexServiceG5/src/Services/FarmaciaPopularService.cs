/*
 * Retrieves Farmácia Popular movements from Firebird with a query taken from MovimentacaoQuery,
 * not from the register queries the other services use, and maps the rows to FarmaciaSolicitacao
 * objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.FarmaciaPopular;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class FarmaciaPopularService : IFarmaciaPopularService
    {
        private readonly FirebirdContext _firebirdContext;

        public FarmaciaPopularService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Awaits MovimentacaoQuery.FarmaciaPopular with a new MapperProjectionFarmaciaPopular per
        /// call and returns the mapped rows unchanged.
        /// </summary>
        public async Task<IEnumerable<FarmaciaSolicitacao>> ObterListaDeMovimentacoesFarmaciaPopular()
        {
            return await _firebirdContext.QueryAsync(MovimentacaoQuery.FarmaciaPopular, new MapperProjectionFarmaciaPopular());
        }
    }
}
