/*
 * Retrieves the IPI tax configurations from Firebird by running the matching registration query
 * with its projection mapper through the injected context.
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
    public class TributacaoIpiService : ITributacaoIpiService
    {
        private readonly FirebirdContext _firebirdContext;

        public TributacaoIpiService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs CadastrosQuery.TributacaoIpi with a new MapperProjectionTributacaoIpi on each call.
        /// The element type lives under the federal taxation namespace.
        /// </summary>
        public async Task<IEnumerable<Objects.Tributacoes.Federais.Ipi.TributacaoIpi>> ObterListaDeTributacoesIpi()
        {
            return await _firebirdContext.QueryAsync<Objects.Tributacoes.Federais.Ipi.TributacaoIpi>(CadastrosQuery.TributacaoIpi, new MapperProjectionTributacaoIpi());
        }
    }
}
