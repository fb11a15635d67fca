/*
 * Edits the IMendes fields of a product and lets the user link or unlink a similar product from
 * the IMendes base. IMendesAbaViewModel wraps a view model as an auxiliary tab. IMendesViewModel
 * copies six fields from Dto.ProdutoServico.Produto in ProjectedAsViewModel and writes them back
 * in AtualizarDto. Linking runs through a selection parameter whose callback fills the code and
 * description, asks IIMendesModuleService for the full product and publishes
 * ConsultouProdutoSimilarEvent. A handler given to the event publisher also turns
 * CodigoBarrasArtificial on when GerouCodigoBarrasEvent fires.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.ProdutosServicos.Events;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.IMendes
{
    public class IMendesAbaViewModel : AbaAuxiliarViewModelBase
	{
		public IMendesAbaViewModel(IViewModelDtoBase viewModel)
			: base("IMENDES", "Opções exclusivas", viewModel)
		{
		}
	}
	
	public class IMendesViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
	{
		/// <summary>
		/// Stays null when no client service is supplied, and is passed on as the "Api" selection
		/// parameter either way.
		/// </summary>
		private readonly ApiIMendesService _apiIMendesService;

		public IMendesViewModel(ProdutoServicoEmpresaDto dto, IIMendesClientService iMendesClientService) :
			base(dto)
		{
			if (iMendesClientService.IsNotNull())
			{
				_apiIMendesService = iMendesClientService.CriarApi();
			}

			DadosSistema.GetEventPublisher().GetEvent<GerouCodigoBarrasEvent>(@event => CodigoBarrasArtificial = true);
			// The command's can-execute check is PodeDesvincularProdutoSimilar, so unlinking is
			// offered only while CodigoIMendes is non-empty.
			DesvincularProdutoSimilarCommand = new DelegateCommand(DesvincularProdutoSimilar, PodeDesvincularProdutoSimilar);
		}

		private void DesvincularProdutoSimilar()
		{
			CodigoIMendes = string.Empty;
			DescricaoIMendes = string.Empty;
			// DescricaoIMendesVisivel is computed with no setter, so it has to be raised by hand
			// after the description changes, or the description stays on screen.
			RaisePropertyChanged(() => DescricaoIMendesVisivel);
		}

		private bool PodeDesvincularProdutoSimilar()
		{
			return string.IsNullOrEmpty(CodigoIMendes) == false;
		}

		/// <summary>
		/// Builds a new parameter on every read, so it always carries the current Dto and API
		/// instance, and its results come back through CallBackConsultarProdutoSimilar.
		/// </summary>
		public ISelecaoCommandParameter VincularProdutoSimilar
		{
			get
			{
				var selecaoCommandParameter = new SelecaoCommandParameter<ProdutoVinculado>("ConsultarProdutoSimilarFichaView", CallBackConsultarProdutoSimilar, true);
				selecaoCommandParameter.AdicionarParametro("Dto", Dto);
				selecaoCommandParameter.AdicionarParametro("Api", _apiIMendesService);

				return selecaoCommandParameter;
			}
		}

		/// <summary>
		/// As an async void method, it reports failures itself through HelperException instead of
		/// to a caller.
		/// </summary>
		private async void CallBackConsultarProdutoSimilar(ProdutoVinculado dto)
		{
			try
			{
				// Returns before the loader is shown, so an empty selection leaves the screen
				// untouched.
				if(dto.ProdutoRelacionado.IsNull())
					return;

				ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Consultando produto na base IMendes..."));

				if (dto.IsNotNull())
				{
					var eventPublisher = DadosSistema.GetEventPublisher();
					CodigoIMendes = dto.ProdutoRelacionado.id.ToString();
					DescricaoIMendes = dto.ProdutoRelacionado.descricao;
					RaisePropertyChanged(() => DescricaoIMendesVisivel);

					// Sends a null barcode with the related product's id, so the lookup goes by
					// IMendes code. The continuation handles its own fault: it shows the exception
					// and skips the publish. Otherwise it stores the result on dto and publishes
					// the event.
					await DadosSistema.GetService()
						.Canal<IIMendesModuleService, Task<ProdutoServicoEmpresaDto>>(x => x.ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades
							(null, dto.ProdutoRelacionado.id.ToStringOrEmpty(), Dto))
						.ContinueWith(task =>
						{
							if (task.IsFaulted)
							{
								HelperException.ShowLastException(task.Exception);
								return;
							}

							dto.ProdutoServicoEmpresa = task.Result;
							eventPublisher.Publish<ConsultouProdutoSimilarEvent>(new ConsultouProdutoSimilarEvent(dto));
						});
				}

				// Runs after the awaited call has finished, so the loader hides only once the
				// lookup is done.
				ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
			}
			catch (Exception exception)
			{
				HelperException.ShowLastException(exception);
			}

		}

		public bool InativarSaneamento
		{
			get { return GetProperty(() => InativarSaneamento); }
			set { SetProperty(() => InativarSaneamento, value); }
		}

		public bool CodigoBarrasArtificial
		{
			get { return GetProperty(() => CodigoBarrasArtificial); }
			set { SetProperty(() => CodigoBarrasArtificial, value); }
		}
		public bool Refeicao
		{
			get { return GetProperty(() => Refeicao); }
			set { SetProperty(() => Refeicao, value); }
		}
		public string CodigoIMendes
		{
			get { return GetProperty(() => CodigoIMendes); }
			set { SetProperty(() => CodigoIMendes, value); }
		}
		public string DescricaoIMendes
		{
			get { return GetProperty(() => DescricaoIMendes); }
			set { SetProperty(() => DescricaoIMendes, value); }
		}
		public bool InativarSaneamentoAutomatizado
		{
			get { return GetProperty(() => InativarSaneamentoAutomatizado); }
			set { SetProperty(() => InativarSaneamentoAutomatizado, value); }
		}

		/// <summary>
		/// Example: DescricaoIMendes "" or null gives Collapsed, and any other text gives Visible.
		/// </summary>
		public Visibility DescricaoIMendesVisivel => !string.IsNullOrEmpty(DescricaoIMendes) 
			? Visibility.Visible 
			: Visibility.Collapsed;

		public ICommand DesvincularProdutoSimilarCommand { get; set; }

		/// <summary>
		/// Raising DescricaoIMendesVisivel last keeps visibility in step with the description just
		/// loaded.
		/// </summary>
		public override void ProjectedAsViewModel()
		{
			CodigoIMendes = Dto.ProdutoServico.Produto.CodigoIMendes;
			DescricaoIMendes = Dto.ProdutoServico.Produto.DescricaoIMendes;
			CodigoBarrasArtificial = Dto.ProdutoServico.Produto.CodigoBarrasArtificial;
			Refeicao = Dto.ProdutoServico.Produto.Refeicao;
			InativarSaneamento = Dto.ProdutoServico.Produto.InativarSaneamento;
			InativarSaneamentoAutomatizado = Dto.ProdutoServico.Produto.InativarSaneamentoAutomatizado;

			RaisePropertyChanged(() => DescricaoIMendesVisivel);
		}

		/// <summary>
		/// A dto that is not a ProdutoServicoEmpresaDto is left unchanged, and base.AtualizarDto is
		/// then not called either.
		/// </summary>
		public override void AtualizarDto<T>(ref T dto)
		{
			var produtoServicoEmpresa = dto as ProdutoServicoEmpresaDto;

			if (produtoServicoEmpresa == null)
				return;

			produtoServicoEmpresa.ProdutoServico.Produto.CodigoIMendes = CodigoIMendes;
			produtoServicoEmpresa.ProdutoServico.Produto.DescricaoIMendes = DescricaoIMendes;
			produtoServicoEmpresa.ProdutoServico.Produto.CodigoBarrasArtificial = CodigoBarrasArtificial;
			produtoServicoEmpresa.ProdutoServico.Produto.Refeicao = Refeicao;
			produtoServicoEmpresa.ProdutoServico.Produto.InativarSaneamento = InativarSaneamento;
			produtoServicoEmpresa.ProdutoServico.Produto.InativarSaneamentoAutomatizado = InativarSaneamentoAutomatizado;

			base.AtualizarDto(ref produtoServicoEmpresa);
		}
	}
}
