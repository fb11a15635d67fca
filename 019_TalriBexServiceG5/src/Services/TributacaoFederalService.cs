/*
 * Retrieves the federal tax configurations from Firebird by running the registration query for
 * federal taxation with its projection mapper through the injected context.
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
    public class TributacaoFederalService : ITributacaoFederalService
    {
        private readonly FirebirdContext _firebirdContext;

        public TributacaoFederalService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs CadastrosQuery.TributacaoFederal with a new MapperProjectionTributacaoFederal on
        /// each call and returns the resulting TributacaoFederal sequence unchanged.
        /// </summary>
        public async Task<IEnumerable<Objects.Tributacoes.Federais.TributacaoFederal>> ObterListaDeTributacoesFederais()
        {
            return await _firebirdContext.QueryAsync<Objects.Tributacoes.Federais.TributacaoFederal>(CadastrosQuery.TributacaoFederal, new MapperProjectionTributacaoFederal());
        }
    }
}
