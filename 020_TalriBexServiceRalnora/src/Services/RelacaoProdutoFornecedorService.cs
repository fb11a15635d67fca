/*
 * Builds product–supplier relations from Rel_Est_Fornecedor rows. The caller supplies people
 * grouped by an int key and products or services grouped by a string key, and
 * RelacaoProdutoFornecedorLista resolves each row against those lookups. Nothing is stored, so
 * every call runs the query again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class RelacaoProdutoFornecedorService : IRelacaoProdutoFornecedorService
    {
        private readonly FirebirdContext _firebirdContext;

        public RelacaoProdutoFornecedorService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<RelacaoProdutoFornecedor>> ObterListaRelacoesProdutoFornecedor(ILookup<int, Pessoa> pessoas, ILookup<string, ProdutoServico> produtosServicos)
        {
            var sql = new RelEstFornecedorQuery().SqlQuery().CommandText;
            var relEstFornecedor = await _firebirdContext.QueryManyAsync<Rel_Est_Fornecedor>(sql);
            var relacaoPoFornecedorLista = new RelacaoProdutoFornecedorLista(relEstFornecedor, pessoas, produtosServicos);

            // ToList returns a materialized list, so the caller does not re-enumerate Relacoes
            // each time it reads the result.
            return relacaoPoFornecedorLista.Relacoes.ToList();
        }
    }
}
