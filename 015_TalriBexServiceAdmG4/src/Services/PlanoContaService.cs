/*
 * Reads the chart of accounts from Firebird and passes the mapped rows through a fresh
 * PlanoContaLista, returning its PlanosContas.
 */
namespace TalriBex.ServiceAdmG4.Services
{
    using TalriBex.Dapper.Framework.Context.Firebird;
    using TalriBex.ServiceAdmG4.Mappers;
    using TalriBex.ServiceAdmG4.Objects.PlanoContas;
    using TalriBex.ServiceAdmG4.Queries;
    using TalriBex.ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class PlanoContaService : IPlanoContaService
    {
        private readonly FirebirdContext _firebirdContext;

        public PlanoContaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<PlanoConta>> ObterListaDePlanosContas()
        {
            var contas = await _firebirdContext.QueryAsync(FinanceirosQuery.PlanoConta, new MapperProjectionPlanoConta());
            // A new list is built on every call and not kept, so each call queries again and no
            // earlier result is reused.
            var planosContas = new PlanoContaLista();
            planosContas.AdicionarPlanosContas(contas);

            return planosContas.PlanosContas;
        }
    }
}
