/*
 * Builds state tax entries from the ICMS rates per state and the stock items that have a product.
 * Call the overload that takes the stock first, since it does the query and stores the result. The
 * parameterless overload only returns what that call stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.ServiceNordetra.Services;

public class TributacaoEstadualService : ITributacaoEstadualService
{
    private readonly FirebirdContext _firebirdContext;
    /// <summary>
    /// Has no initial value, so it is null until the overload that takes the stock has run.
    /// </summary>
    private IEnumerable<TributacaoEstadual> _tributacoesEstaduais;

    public TributacaoEstadualService(FirebirdContext firebirdContext)
    {
        _firebirdContext = firebirdContext;
    }

    public async Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais()
    {
        // Does no query of its own; before the other overload has run, the task's result is null.
        return await Task.FromResult(_tributacoesEstaduais);
    }

    public async Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais(IEnumerable<Tb_Estoque> estoques)
    {
        // The rates are queried on every call, with no cache check, and the stored result is
        // replaced each time.
        IEnumerable<Tb_Taxa_Uf> icmsTaxas = await _firebirdContext.QueryManyAsync<Tb_Taxa_Uf>(new IcmsTaxaQuery().SqlQuery().CommandText);
        var tributacaoEstadualLista =
            new TributacaoEstadualLista(icmsTaxas, estoques.Where(e => e.Produto.IsNotNull()).ToList());

        _tributacoesEstaduais = tributacaoEstadualLista.TributacoesEstaduais;

        return _tributacoesEstaduais;
    }
}
