/*
 * Loads stock rows from Firebird and caches those that have a product value. It then turns them
 * into ProdutoServico items using tax, unit and group lookups supplied by the caller.
 * ObterListaDeProdutosServicos goes through ObterListaDeEstoques, so the stock query runs once per
 * instance unless the filtered result is empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Queries.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class EstoqueService : IEstoqueService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// Starts empty rather than null because the cache test uses Any(). If a load returns no
        /// usable rows, the list stays empty and the next call queries the database again.
        /// </summary>
        private IEnumerable<TEstoque> _estoques = Enumerable.Empty<TEstoque>();
        private ProdutoServicoLista _produtoServicoLista;

        public EstoqueService(FirebirdContext firebirdContext) => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(ILookup<int, TributacaoFederal> tributacoesFederais,
                                                                                    IEnumerable<TributacaoEstadual> tributacoesEstaduais,
                                                                                    ILookup<string, TUnidadeMedida> unidadesMedidas,
                                                                                    ILookup<string, TGrupoEstoque> grupos)
        {
            var estoques = await ObterListaDeEstoques();

            // Each call replaces the previous ProdutoServicoLista with a new one. Products are
            // therefore rebuilt from the cached stocks using the lookups passed this time.
            _produtoServicoLista = new ProdutoServicoLista(tributacoesFederais, tributacoesEstaduais, unidadesMedidas, grupos);
            _produtoServicoLista.AdicionarProdutosEServicos(estoques);

            return await Task.FromResult(_produtoServicoLista.ProdutosServicos);
        }

        public async Task<IEnumerable<TEstoque>> ObterListaDeEstoques()
        {
            if (_estoques.Any())
                return _estoques;

            var result = await _firebirdContext.QueryManyAsync<TEstoque>(new EstoqueQuery().SqlQuery().CommandText);
            // Rows whose produto is null or empty are dropped before caching.
            _estoques = result.Where(e => e.produto.IsNotNullOrEmpty()).ToList();

            return _estoques;

        }
    }
}
