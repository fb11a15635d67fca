/*
 * Entry for products and services in the business-management set. CriarFormulario builds a
 * ProdutosServicosFormulario and gives it PesquisarProdutosServicos as the search callback, along
 * with the printing service. Each search runs the remote ObterProdutosServicos call through the
 * process executor. The completion step then shows any error in a dialog or hands the results to
 * the update action that came from the detail view model. Dispose releases the form and then the
 * base class.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ProdutosServicosDetalhesViewModel
{
	using System;
	using System.Collections.Generic;
	using MelriRa.Application.Main.Dto;
	using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
	using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
	using MelriRa.Infrastructure.Crosscutting.Interfaces;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Service;
	using Otus.Infraestrutura.Interfaces;
	using Otus.Modulo.GestaoEmpresarial.Interfaces;

	public class ProdutosServicosViewModel : ViewModelValidationBase, IViewModelGestaoEmpresarial
	{
		private readonly IWService _service;
		private readonly IImpressaoRelatorioService _impressaoRelatorioService;
		private readonly IExecutarProcessoService _executarProcessoService;

		public Formulario Formulario
		{
			get { return GetProperty(() => Formulario); }
			set { SetProperty(() => Formulario, value); }
		}

		public ProdutosServicosViewModel(
			IWService service,
			IImpressaoRelatorioService impressaoRelatorioService,
			IExecutarProcessoService executarProcessoService)
		{
			this._service = service;
			this._impressaoRelatorioService = impressaoRelatorioService;
			this._executarProcessoService = executarProcessoService;
		}

		public void CriarFormulario()
		{
			// Calling this again replaces the form without disposing the previous one.
			this.Formulario = new ProdutosServicosFormulario(PesquisarProdutosServicos, this._impressaoRelatorioService);
		}

		private void PesquisarProdutosServicos(PesquisaDto opcoesPesquisa, Action<IEnumerable<ProdutoServicoResumoDto>> atualizarListaAction)
		{
			// Assigned by the work lambda and read by the completion lambda; it stays null if the
			// service call throws.
			IEnumerable<ProdutoServicoResumoDto> produtosServicos = null;

			this._executarProcessoService.AdicionarProcesso(
										   () => produtosServicos = this._service.Canal<IGestaoEmpresarialModuleService, IEnumerable<ProdutoServicoResumoDto>>(service => service.ObterProdutosServicos(opcoesPesquisa)),
										   retorno =>
										   {
											   try
											   {
												   // An Exception passed to the completion step is
												   // rethrown so that the catch below reports it in the
												   // same way as errors from the update action.
												   var mensagemErro = retorno as Exception;

												   if (mensagemErro != null)
												   {
													   throw mensagemErro;
												   }

												   atualizarListaAction(produtosServicos);
											   }
											   catch (Exception ex)
											   {
												   // Only the message reaches the user, and the grid
												   // keeps whatever it already showed.
												   DialogoFactory.MostrarDialogoConfirma(ex.Message);
											   }
										   });
		}

		public override void Dispose()
		{
			this.Formulario?.Dispose();
			this.Formulario = null;

			base.Dispose();
		}
	}
}
