/*
 * Fetches measurement units from Firebird once per instance and returns that same result on every
 * later call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Queries.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<TUnidadeMedida> _medidas;

        public UnidadeMedidaService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<TUnidadeMedida>> ObterListaDeUnidadesMedidas()
        {
            // Unlike the other lookup services, this one filters no rows and caches whatever the
            // query returns; an empty result still counts as loaded.
            if (_medidas.IsNotNull())
                return _medidas;

            _medidas = await _firebirdContext.QueryManyAsync<TUnidadeMedida>(new UnidadeMedidaQuery().SqlQuery().CommandText);

            return _medidas;
        }
    }
}
