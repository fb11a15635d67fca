/*
 * Retrieves the municipal tax configurations from Firebird by running the registration query for
 * municipal taxation with its projection mapper through the injected context.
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
    public class TributacaoMunicipalService : ITributacaoMunicipalService
    {
        private readonly FirebirdContext _firebirdContext;

        public TributacaoMunicipalService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs CadastrosQuery.TributacaoMunicipal with a new MapperProjectionTributacaoMunicipal
        /// on each call and returns the resulting TributacaoMunicipal sequence unchanged.
        /// </summary>
        public async Task<IEnumerable<Objects.Tributacoes.Municipais.TributacaoMunicipal>> ObterListaDeTributacoesMunicipais()
        {
            return await _firebirdContext.QueryAsync<Objects.Tributacoes.Municipais.TributacaoMunicipal>(CadastrosQuery.TributacaoMunicipal, new MapperProjectionTributacaoMunicipal());
        }
    }
}
