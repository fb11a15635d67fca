/*
 * Retrieves the person (pessoa) registrations from Firebird. It runs CadastrosQuery.Pessoa through
 * the shared context and maps rows with the Pessoa projection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class PessoaService : IPessoaService
    {
        private readonly FirebirdContext _firebirdContext;




        public PessoaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Pessoa>> ObterListaDePessoas()
        {
            // There is no parameter, filter or sort, so the caller gets every mapped row that the
            // query returns.
            var resultado = await _firebirdContext.QueryAsync<Pessoa>(
                CadastrosQuery.Pessoa,
                new MapperProjectionPessoa()
            );

            return resultado;
        }
    }
}
