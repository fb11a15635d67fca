/*
 * Retrieves the PIS/COFINS tax configurations from Firebird by running the matching registration
 * query with its projection mapper through the injected context.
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
    public class TributacaoPisCofinsService : ITributacaoPisCofinsService
    {
        private readonly FirebirdContext _firebirdContext;

        public TributacaoPisCofinsService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        /// <summary>
        /// Runs CadastrosQuery.TributacaoPisCofins with a new MapperProjectionTributacaoPisCofins
        /// on each call. The result type lives under the federal taxation namespace, next to IPI.
        /// </summary>
        public async Task<IEnumerable<Objects.Tributacoes.Federais.PisCofins.TributacaoPisCofins>> ObterListaDeTributacoesPisCofins()
        {
            return await _firebirdContext.QueryAsync<Objects.Tributacoes.Federais.PisCofins.TributacaoPisCofins>(CadastrosQuery.TributacaoPisCofins, new MapperProjectionTributacaoPisCofins());
        }
    }
}
