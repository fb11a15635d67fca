/*
 * Reads PlaConta rows from Firebird and turns them into PlanoConta objects through
 * PlanoContaLista. The result is stored in the instance so that later calls skip the query. The
 * stored value is reused only when it is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class PlanoContaService : IPlanoContaService
    {
        private readonly FirebirdContext _firebirdContext;

        private IEnumerable<PlanoConta> _planoContas = Enumerable.Empty<PlanoConta>();

        public PlanoContaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<PlanoConta>> ObterListaDePlanosContas()
        {
            if (_planoContas.Any())
                return _planoContas;

            var sql = new PlanoContaQuery().SqlQuery().CommandText;
            // The raw rows come back as PlaConta. PlanoContaLista.AdicionarPlanosContas produces
            // the PlanoConta list that callers receive.
            var planosContas = await _firebirdContext.QueryManyAsync<PlaConta>(sql);

            var listaPlanosContas = new PlanoContaLista();
            listaPlanosContas.AdicionarPlanosContas(planosContas);

            _planoContas = listaPlanosContas.PlanosContas;

            return _planoContas;
        }
    }
}
