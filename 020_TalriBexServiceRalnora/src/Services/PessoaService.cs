/*
 * Loads people from five Firebird queries: clients, suppliers, carriers, salespeople and
 * technicians. It drops rows without a name, and also drops clients whose code is not positive.
 * PessoaLista then merges what is left into a single Pessoa sequence. The service stores that
 * sequence after the first load, and later calls return it without querying. If the result was
 * empty, nothing counts as stored, so the next call runs all five queries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class PessoaService : IPessoaService
    {
        private readonly FirebirdContext _firebirdContext;

        /// <summary>
        /// Starts out empty. A non-empty value means people are already loaded, and
        /// ObterListaDePessoas returns it as is.
        /// </summary>
        private IEnumerable<Pessoa> _pessoas = Enumerable.Empty<Pessoa>();

        public PessoaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Pessoa>> ObterListaDePessoas()
        {
            if (_pessoas.Any())
                return _pessoas;

            var sqlCliente = new ClienteQuery().SqlQuery().CommandText;
            // Only clients are sorted, by Codigo, before they reach PessoaLista. The other four
            // sets keep the order in which the query returned them.
            IEnumerable<Cliente> clientes = (await _firebirdContext.QueryManyAsync<Cliente>(sqlCliente)).OrderBy(cliente => cliente.Codigo);

            var sqlFornecedor = new FornecedorQuery().SqlQuery().CommandText;
            IEnumerable<Fornecedor> fornecedores = await _firebirdContext.QueryManyAsync<Fornecedor>(sqlFornecedor);

            var sqlTransporte = new TransporteQuery().SqlQuery().CommandText;
            IEnumerable<Transporte> transportes = await _firebirdContext.QueryManyAsync<Transporte>(sqlTransporte);

            var sqlVendedor = new VendedorQuery().SqlQuery().CommandText;
            IEnumerable<Vendedor> vendedores = await _firebirdContext.QueryManyAsync<Vendedor>(sqlVendedor);

            var sqlSerTecnico = new SerTecnicoQuery().SqlQuery().CommandText;
            IEnumerable<SerTecnico> tecnicos = await _firebirdContext.QueryManyAsync<SerTecnico>(sqlSerTecnico);

            var pessoaLista = new PessoaLista();
            // The filters run before merging. For example, a client with Codigo "0", or with an
            // empty Nome, never reaches PessoaLista. Carriers are checked on Razao_Social and
            // technicians on Nome_Tecnico, not on Nome.
            pessoaLista.AdicionarPessoas(clientes.Where(c => c.Codigo.ToInt() > 0 && c.Nome.IsNotNullOrEmpty()),
                                         fornecedores.Where(f => f.Nome.IsNotNullOrEmpty()),
                                         transportes.Where(t => t.Razao_Social.IsNotNullOrEmpty()),
                                         vendedores.Where(v => v.Nome.IsNotNullOrEmpty()),
                                         tecnicos.Where(t => t.Nome_Tecnico.IsNotNullOrEmpty()));

            _pessoas = pessoaLista.Pessoas;

            return _pessoas;
        }
    }
}
