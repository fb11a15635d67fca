/*
 * Loads the units of measure once and gives each unit a sequential Id, starting at 1, in the order
 * the query returned them. Later calls return the cached units with the same Ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.ServiceNordetra.Services;

public class UnidadeMedidaService : IUnidadeMedidaService
{
    private readonly FirebirdContext _firebirdContext;
    /// <summary>
    /// Starts empty; after a non-empty load it holds the units with their assigned Ids.
    /// </summary>
    private IEnumerable<Tb_Uni_Medida> _unidadesMedidas = Enumerable.Empty<Tb_Uni_Medida>();

    public UnidadeMedidaService(FirebirdContext firebirdContext)
    {
        _firebirdContext = firebirdContext;
    }

    public async Task<IEnumerable<Tb_Uni_Medida>> ObterListaDeUnidadesDeMedida()
    {
        // An empty query result is not cached, so the query and the numbering run again on the
        // next call.
        if (_unidadesMedidas.Any()) return _unidadesMedidas;

        _unidadesMedidas = await _firebirdContext.QueryManyAsync<Tb_Uni_Medida>(new UnidadeMedidaQuery().SqlQuery().CommandText);
        // The counter is a long, but each value is cast to int when it is stored.
        long identificador = 0;

        // Assigns the Ids in enumeration order; for example, three units get Ids 1, 2 and 3.
        foreach (var unidade in _unidadesMedidas)
        {
            identificador += 1;
            unidade.Id = (int)identificador;
        }

        return _unidadesMedidas;
    }
}
