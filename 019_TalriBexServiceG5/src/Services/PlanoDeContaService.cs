/*
 * Loads the chart-of-accounts entries from Firebird. It uses FinanceirosQuery.PlanoDeConta with
 * the PlanoConta mapper projection on the injected context.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.PlanosConta;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class PlanoDeContaService : IPlanoDeContaService
    {
        private readonly FirebirdContext _firebirdContext;


        public PlanoDeContaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<IEnumerable<PlanoDeConta>> ObterListaDePlanosDeContas()
        {
            // The mapper name (PlanoConta) differs from the result type (PlanoDeConta). The result
            // is returned unchanged.
            var resultado = await _firebirdContext.QueryAsync<PlanoDeConta>(
                FinanceirosQuery.PlanoDeConta,
                new MapperProjectionPlanoConta()
            );

            return resultado;
        }
    }
}
