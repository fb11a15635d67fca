/*
 * Loads the chart of accounts from Firebird once and turns the rows into PlanoConta objects
 * through PlanoContaLista. The result is cached in the service and returned on later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.ServiceNordetra.Services;

public class PlanoContaService : IPlanoContaService
{
    private readonly FirebirdContext _firebirdContext;
    /// <summary>
    /// Empty until the first successful load.
    /// </summary>
    private IEnumerable<PlanoConta> _planosContas = Enumerable.Empty<PlanoConta>();

    public PlanoContaService(FirebirdContext firebirdContext)
    {
        _firebirdContext = firebirdContext;
    }

    public async Task<IEnumerable<PlanoConta>> ObterListaDePlanosContas()
    {
        // An empty result is not treated as cached, so the query repeats on every call until some
        // accounts are returned.
        if (_planosContas.Any()) return _planosContas;

        IEnumerable<Tb_Plano_Contas> contas = await _firebirdContext.QueryManyAsync<Tb_Plano_Contas>(new PlanoContaQuery().SqlQuery().CommandText);
        // PlanoContaLista does the conversion; the service keeps only its PlanosContas.
        var planoContaLista = new PlanoContaLista();
        planoContaLista.AdicionarPlanosContas(contas);
        _planosContas = planoContaLista.PlanosContas;

        return _planosContas;
    }
}
