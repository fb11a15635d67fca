/*
 * Builds the list of Pessoa from two sources, the CliFor rows and the Transpor rows, each read in
 * full from Firebird. Each source is filtered to entries with a non-empty Nome, and both are
 * handed together to PessoaLista.AdicionarPessoas. Nothing is cached, so each call repeats both
 * queries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Cadastros;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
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
            var clisFors = await _firebirdContext.QueryManyAsync<CliFor>(new CliForQuery().SqlQuery().CommandText);
            // The two queries run one after the other; the Transpor query starts only after the
            // CliFor query completes.
            var transpors = await _firebirdContext.QueryManyAsync<Transpor>(new TransporQuery().SqlQuery().CommandText);

            var pessoaLista = new PessoaLista();

            pessoaLista.AdicionarPessoas(
                clisFors.Where(c => c.Nome.IsNotNullOrEmpty()).ToList(),
                transpors.Where(t => t.Nome.IsNotNullOrEmpty()).ToList());

            return pessoaLista.Pessoas;
        }
    }
}
