/*
 * Detail view model for the products-and-services grid. ProjectedAsViewModel builds the result
 * list and the two filter lists, each moved to its first item. ExecutarPesquisa reads the selected
 * filters, wraps them in a PesquisaDto and calls the search callback supplied at construction.
 * That callback then hands the results back to be added to Lista. The overrides give the report
 * title, subtitle, grid tag and default layout file, and ObterPastaLayout gives the folder where
 * grid layouts are kept.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ProdutosServicosDetalhesViewModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using MelriRa.Application.Main.Dto;
	using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
	using MelriRa.Infrastructure.Crosscutting.Enum;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using Otus.Infraestrutura.Interfaces;
	using Otus.Modulo.GestaoEmpresarial.ViewModels.DetalhesViewModel;

	public class ProdutosServicosDetalheViewModel : BaseDetalheViewModel<ProdutoServicoResumoDto>
	{
		/// <summary>
		/// The search callback supplied by the caller; this class never calls a service directly.
		/// </summary>
		private readonly Action<PesquisaDto, Action<IEnumerable<ProdutoServicoResumoDto>>> _pesquisarProdutosServicos;

		/// <summary>
		/// Each pair holds a readable description as its key and the numeric value of a
		/// TipoProdutoServico member as its value, which is what the search sends.
		/// </summary>
		public Lista<KeyValuePair<string, int>> TiposProdutoServico
		{
			get { return GetProperty(() => TiposProdutoServico); }
			set { SetProperty(() => TiposProdutoServico, value); }
		}

		/// <summary>
		/// The key is the display text and the value is the enum member, which goes into the search
		/// unchanged.
		/// </summary>
		public Lista<KeyValuePair<string, FiltroAtivoInativo>> FiltrosAtivoInativo
		{
			get { return GetProperty(() => FiltrosAtivoInativo); }
			set { SetProperty(() => FiltrosAtivoInativo, value); }
		}

		public override string TituloRelatorio { get { return "Produtos e serviços"; } }
		public override string SubTituloRelatorio { get { return "Relatório de produtos e serviços"; } }
		public override string TagProperty { get { return "ProdutoServicoGridControl"; } }
		public override string NomeArquivoLayoutPadrao { get { return "ProdutosServicos.xml"; } }

		public ProdutosServicosDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<ProdutoServicoResumoDto>>> pesquisarProdutosServicos, IImpressaoRelatorioService impressaoRelatorioService)
			: base(impressaoRelatorioService)
		{
			this._pesquisarProdutosServicos = pesquisarProdutosServicos;
		}

		public override string ObterPastaLayout()
		{
			// The folder sits under the current working directory, not the executable's folder, so
			// it moves if the working directory changes.
			var caminhoPasta = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "ProdutoServico");

			// The folder is created on first use, so callers always receive a path that exists.
			if (!System.IO.Directory.Exists(caminhoPasta))
			{
				System.IO.Directory.CreateDirectory(caminhoPasta);
			}

			return caminhoPasta;
		}

		/// <summary>
		/// ProjectedAsViewModel must have run first: both filter lists are read through
		/// ItemSelecionado without a null check.
		/// </summary>
		public override void ExecutarPesquisa()
		{
			this._pesquisarProdutosServicos(
				new PesquisaDto
				{
					Informacao = new PesquisaGestaoEmpresarialProdutoServicoDto
					{
						TipoProdutoServico = this.TiposProdutoServico.ItemSelecionado.Value,
						FiltroAtivoInativo = this.FiltrosAtivoInativo.ItemSelecionado.Value
					}
				}, produtosServicos => this.Lista.Adicionar(produtosServicos));
		}

		public override void ProjectedAsViewModel()
		{
			// Example: a TipoProdutoServico member whose value is 2 becomes a pair of its
			// description and 2.
			var tiposProducoServicos = HelperEnum.ObterParDeValores<TipoProdutoServico>().Select(x => new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(x.Value), (int)x.Value));

			// The result list is created here, so it exists before any search adds to it.
			this.Lista = new Lista<ProdutoServicoResumoDto>();

			this.TiposProdutoServico = new Lista<KeyValuePair<string, int>>();
			this.TiposProdutoServico.Adicionar(tiposProducoServicos);
			this.TiposProdutoServico.PosicionarNoPrimeiro();

			this.FiltrosAtivoInativo = new Lista<KeyValuePair<string, FiltroAtivoInativo>>();
			this.FiltrosAtivoInativo.Adicionar(HelperEnum.ObterParDeValores<FiltroAtivoInativo>());
			this.FiltrosAtivoInativo.PosicionarNoPrimeiro();
		}

		/// <summary>
		/// Only the two filter lists are released here; everything else is left to the base class.
		/// </summary>
		public override void Dispose()
		{
			this.TiposProdutoServico?.Dispose();
			this.FiltrosAtivoInativo?.Dispose();

			this.TiposProdutoServico = null;
			this.FiltrosAtivoInativo = null;

			base.Dispose();
		}
	}
}
