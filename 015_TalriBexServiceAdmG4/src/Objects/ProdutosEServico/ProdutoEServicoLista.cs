/*
 * Converts a sequence of Estoque records into ProdutoEServico objects, collecting the grids and
 * distinct row and column labels they produce. Three counters on the instance number products,
 * grids and labels, so codes keep growing across repeated calls on the same object. The federal
 * taxation lookup, the unit lookup and the custom field list are fixed at construction and passed
 * to each product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
	public class ProdutoEServicoLista
	{
		/// <summary>
		/// The product and grid counters are pre-incremented by the callee, so the first of each
		/// gets 1; the label counter is post-incremented in SetarLinhasColunas and starts at 0.
		/// </summary>
		private int _codigo;
		private int _linhaColunaCodigo;
		private int _gradeCodigo;

		private readonly ILookup<string, TributacaoFederal> _tributacoesFederais;
		private readonly ILookup<string, Unidades> _unidadesMedidas;
		private readonly IEnumerable<CampoPersonalizado> _camposPersonalizados;

		public ProdutoEServicoLista(ILookup<string, TributacaoFederal> tributacoesFederais, ILookup<string, Unidades> unidadesMedidas, IEnumerable<CampoPersonalizado> camposPersonalizados)
		{
			_tributacoesFederais = tributacoesFederais;
			_unidadesMedidas = unidadesMedidas;
			_camposPersonalizados = camposPersonalizados;
			ProdutoEServicos = new List<ProdutoEServico>();
			Grades = new List<Grade>();
			LinhasColunas = new List<LinhaColuna>();
		}

		public void AdicionarProdutosEServicos(IEnumerable<Estoque> estoques)
		{
			// Non-composition items are processed first, so components already exist with codes
			// before compositions are built against them.
			foreach (var estoque in estoques.Where(e => e.Tipo != ClassificacaoProdutoServico.Composicao.GetDescriptionEnum()))
			{
				try
				{
					var produtoEServico = new ProdutoEServico();
					produtoEServico.SetarProdutoEServico(ref _codigo, estoque, _tributacoesFederais, _unidadesMedidas);
					SetarGrade(produtoEServico);
					SetarLinhasColunas(produtoEServico);
					GerarEstoqueQuantidade(produtoEServico);
					GerarInformacoesCamposPersonalizados(produtoEServico);
					ProdutoEServicos.Add(produtoEServico);
				}
				catch (Exception exception)
				{
					// The first failing item is logged and stops the whole call; the new message
					// appends that item's code.
					ErrorInfo.GerarLog(estoque);
					throw new Exception($"{exception.Message} - Código Produto/Serviço - {estoque.Codigo}", exception.InnerException);
				}
			}

			// Maps each component's CodigoInterno to its generated code and internal code;
			// compositions look components up by that key.
			var componentes = ProdutoEServicos.Where(p => p.Classificacao == ClassificacaoProdutoServico.Componente)
				.Select(p => new KeyValuePair<int, string>(p.Codigo, p.CodigoInterno))
				.ToLookup(p => p.Value);

			// Compositions continue the same code sequence and skip the grid, label and
			// custom-field steps.
			foreach (var estoque in estoques.Where(e => e.Tipo == ClassificacaoProdutoServico.Composicao.GetDescriptionEnum()))
			{
				try
				{
					var produtoEServico = new ProdutoEServico();
					produtoEServico.SetarProdutoEServico(ref _codigo, estoque, _tributacoesFederais, _unidadesMedidas);
					produtoEServico.GerarComposicao(componentes);
					GerarEstoqueQuantidade(produtoEServico);
					ProdutoEServicos.Add(produtoEServico);
				}
				catch (Exception exception)
				{
					ErrorInfo.GerarLog(estoque);
					throw new Exception($"{exception.Message} - Código Produto/Serviço(Composição) - {estoque.Codigo}", exception.InnerException);
				}
			}
		}

		private void GerarInformacoesCamposPersonalizados(ProdutoEServico produtoEServico)
		{
			produtoEServico.GerarInformacaoCampoPersonalizado(_camposPersonalizados);
		}

		private void GerarEstoqueQuantidade(ProdutoEServico produtoEServico)
		{
			produtoEServico.GerarEstoqueQuantidade();
		}

		private void SetarGrade(ProdutoEServico produtoEServico)
		{
			if (!produtoEServico.GradeValida)
				return;

			Grades.Add(produtoEServico.GerarGrade(ref _gradeCodigo));
		}

		private void SetarLinhasColunas(ProdutoEServico produtoEServico)
		{
			// Only labels whose text is not yet in LinhasColunas are added, using case-sensitive
			// comparison. For example, after P and M received 0 and 1, a product with M and G adds
			// only G, as 2.
			foreach (var linhaColuna in produtoEServico.ObterLinhasColunas().Where(lcs => LinhasColunas.All(lc => lc.Descricao != lcs)).ToList())
			{
				LinhasColunas.Add(new LinhaColuna(_linhaColunaCodigo++, linhaColuna));
			}
		}

		public IList<Grade> Grades { get; }

		public IList<ProdutoEServico> ProdutoEServicos { get; set; }

		public IList<LinhaColuna> LinhasColunas { get; set; }
	}
}
