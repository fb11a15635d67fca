/*
 * Reads the units of measure from Firebird by running the registration query for units through the
 * injected context with a projection mapper, and returns UnidadeMedida objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private readonly FirebirdContext _firebirdContext;

        public UnidadeMedidaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Each call builds a new MapperProjectionUnidadeMedida and runs
        /// CadastrosQuery.UnidadeMedida. The awaited sequence is passed back to the caller without
        /// filtering or reordering.
        /// </summary>
        public async Task<IEnumerable<Objects.UnidadesMedida.UnidadeMedida>> ObterListaDeUnidadesDeMedida()
        {
            return await _firebirdContext.QueryAsync<

                Objects.UnidadesMedida.UnidadeMedida
            >(CadastrosQuery.UnidadeMedida, new MapperProjectionUnidadeMedida());
        }
    }
}
