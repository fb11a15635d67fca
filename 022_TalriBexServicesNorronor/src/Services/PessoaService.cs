/*
 * Gathers clients, suppliers and carriers from Firebird and merges them into one Pessoa sequence
 * through PessoaLista. Nothing is cached, so every call repeats all three queries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.Pessoas;
using TalriBex.ServicesNorronor.Queries.Pessoas;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class PessoaService : IPessoaService
    {
        private readonly FirebirdContext _firebirdContext;

        public PessoaService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<Pessoa>> ObterListaDePessoas()
        {
            // Each query is awaited before the next one starts, so the three run one after
            // another, not in parallel.
            var clientesTask = await _firebirdContext.QueryManyAsync<TCliente>(new ClienteQuery().SqlQuery().CommandText);
            var fornecedorasTask = await _firebirdContext.QueryManyAsync<TFornecedor>(new FornecedorQuery().SqlQuery().CommandText);
            var transportadorasTask = await _firebirdContext.QueryManyAsync<TTransportadora>(new TransportadoraQuery().SqlQuery().CommandText);

            var pessoaLista = new PessoaLista();
            // Each source is filtered on its own name field, dropping rows where cliente,
            // razaosocial or nomerazaosocial is null or empty.
            pessoaLista.AdicionarPessoas(
                clientesTask.Where(f => f.cliente.IsNotNullOrEmpty()).ToList(),
                fornecedorasTask.Where(f => f.razaosocial.IsNotNullOrEmpty()).ToList(),
                transportadorasTask.Where(f => f.nomerazaosocial.IsNotNullOrEmpty()).ToList()
            );

            return pessoaLista.Pessoas;
        }

    }
}
