/*
 * Retrieves the state tax configurations from Firebird by running the registration query for state
 * taxation with its projection mapper through the injected context.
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
    public class TributacaoEstadualService : ITributacaoEstadualService
    {
        private readonly FirebirdContext _firebirdContext;

        public TributacaoEstadualService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs CadastrosQuery.TributacaoEstadual with a new MapperProjectionTributacaoEstadual on
        /// each call and returns the resulting TributacaoEstadual sequence unchanged.
        /// </summary>
        public async Task<IEnumerable<Objects.Tributacoes.Estaduais.TributacaoEstadual>> ObterListaDeTributacoesEstaduais()
        {
            return await _firebirdContext.QueryAsync<Objects.Tributacoes.Estaduais.TributacaoEstadual>(CadastrosQuery.TributacaoEstadual, new MapperProjectionTributacaoEstadual());
        }
    }
}
