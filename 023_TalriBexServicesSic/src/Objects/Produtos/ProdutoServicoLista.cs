/*
 * Turns Produto rows into ProdutoServico entries. The constructor keeps the unit, group, state tax
 * and brand lists, and each product is handed to SetarProdutoEServico together with those lists.
 */
using System.Collections.Generic;

namespace TalriBex.ServicesSic.Objects.Produtos
{
	public class ProdutoServicoLista
	{
		private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
		private readonly IEnumerable<Marca> _marcas;
		private readonly IEnumerable<UnidadeMedida> _unidadesMedidas;
		private readonly IEnumerable<Grupo> _grupos;

		public ProdutoServicoLista(IEnumerable<UnidadeMedida> unidadesMedida,
			IEnumerable<Grupo> grupos, IEnumerable<TributacaoEstadual> tributacoesEstaduais,
			IEnumerable<Marca> marcas)
		{
			ProdutosServicos = new List<ProdutoServico>();

			_tributacoesEstaduais = tributacoesEstaduais;
			_marcas = marcas;
			_unidadesMedidas = unidadesMedida;
			_grupos = grupos;
		}

		/// <summary>
		/// Each call appends to the list, so passing the same products twice adds duplicates.
		/// </summary>
		public void AdicionarProdutosEServicos(IEnumerable<Produto> produtos)
		{
			foreach (var produto in produtos)
			{
				var produtoServico = new ProdutoServico();
				produtoServico.SetarProdutoEServico(produto, _unidadesMedidas, _grupos, 
					_tributacoesEstaduais, _marcas);

				ProdutosServicos.Add(produtoServico);
			}
		}

		/// <summary>
		/// Starts empty and is filled only by AdicionarProdutosEServicos.
		/// </summary>
		public IList<ProdutoServico> ProdutosServicos { get; }

	}
}
