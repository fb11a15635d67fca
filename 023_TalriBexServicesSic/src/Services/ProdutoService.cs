/*
 * Loads non-service products sorted by description and caches them statically. It then builds
 * ProdutoServico entries from them, using lookup lists supplied by the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Queries;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class ProdutoService : IProdutoService
	{
		private readonly SqlServerContext _sqlServerContext;
		private static IEnumerable<Produto> _produtos;

		public ProdutoService(SqlServerContext sqlServerContext)
		{
			_sqlServerContext = sqlServerContext;
		}

		public async Task<IEnumerable<Produto>> ObterProdutos()
		{
			// An empty result is not treated as cached, so the next call queries again.
			if (_produtos != null && _produtos.Any())
				return _produtos;

			var produtos = await _sqlServerContext.QueryManyAsync<Produto>(CadastrosQuery.ProdutoEServico);
			// OrderBy is deferred, so the cached value is a sorting query over the loaded rows.
			// Each enumeration sorts again with the default string comparer, including the Any
			// check.
			_produtos = produtos.OrderBy(produto => produto.Pro_descricao);

			return _produtos;
		}

		public async Task<IEnumerable<ProdutoServico>> ObterListaProdutosServicos(IEnumerable<TributacaoEstadual> tributacoesEstaduais,
			IEnumerable<UnidadeMedida> unidadesMedidas, IEnumerable<Grupo> grupos, IEnumerable<Marca> marcas)
		{
			var produtos = await ObterProdutos();
			// Each call builds a fresh list. Note that the constructor takes units, groups, taxes
			// and brands, in a different order from this method's parameters.
			var lista = new ProdutoServicoLista(unidadesMedidas, grupos, tributacoesEstaduais, marcas);
			lista.AdicionarProdutosEServicos(produtos);

			return lista.ProdutosServicos;
		}
	}
}
