/*
 * Form with a single tab: a products-and-services detail view model, given the search callback and
 * the printing service, wrapped in its tab view model and added through AdicionarProjetarAbas.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ProdutosServicosDetalhesViewModel
{
	using System;
	using System.Collections.Generic;
	using MelriRa.Application.Main.Dto;
	using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using Otus.Infraestrutura.Interfaces;

	public class ProdutosServicosFormulario : Formulario
	{
		public ProdutosServicosFormulario(Action<PesquisaDto, Action<IEnumerable<ProdutoServicoResumoDto>>> pesquisarProdutosServicos, IImpressaoRelatorioService impressaoRelatorioService)
		{
			// The search callback is only passed along; the detail view model calls it from
			// ExecutarPesquisa.
			this.AdicionarProjetarAbas(new ProdutosServicosDetalheAbaViewModel(new ProdutosServicosDetalheViewModel(pesquisarProdutosServicos, impressaoRelatorioService)));
		}
	}
}
