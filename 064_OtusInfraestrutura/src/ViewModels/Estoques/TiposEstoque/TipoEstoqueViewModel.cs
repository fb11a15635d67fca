/*
 * Defines the stock-type options and the view models behind them. Each TipoEstoque<TViewModel>
 * builds its view model by reflection from the DTO, exposes that view model's DTO, and passes
 * company stock and disposal on to it. TipoEstoqueBaseViewModel keeps the quantity in step with
 * the DTO and holds the company-stock DTO used for min/max alerts, as well as a callback run after
 * a selection. Its generic subclass also creates an inner screen view model from the same DTO.
 * SetarEstoqueProdutoEmpresa must be called before VerificarEstoque, or no alert is ever checked.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using System;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
	public class Grade<TViewModel> : TipoEstoque<TipoEstoqueGradeViewModel<TViewModel>> where TViewModel : GradePrincipalViewModelBase
	{
		public Grade(EstoqueDto estoqueDto) : base(estoqueDto)
		{
		}

		public override string Descricao => "Grade";
	}

	public class Lote<TViewModel> : TipoEstoque<TipoEstoqueLoteViewModel<TViewModel>> where TViewModel : LotesViewModel.LoteViewModelBase
	{
		public Lote(EstoqueDto estoqueDto) : base(estoqueDto)
		{
		}

		public override string Descricao => "Lote";
	}

	public class Normal : TipoEstoque<TipoEstoqueNormalViewModel>
	{
		public Normal(EstoqueDto estoqueDto) : base(estoqueDto)
		{
		}
	}

	public class Serial<TViewModel> : TipoEstoque<TipoEstoqueSerialViewModel<TViewModel>> where TViewModel : SerialViewModelBase
	{
		public Serial(EstoqueDto estoqueDto) : base(estoqueDto)
		{
		}

		public override string Descricao => "Serial";
	}

	public abstract class TipoEstoque : ViewModelValidationBase
	{
		public abstract string Descricao { get; }

		public abstract EstoqueDto EstoqueDto { get; }

		public abstract void SetarEstoqueProdutoEmpresa(EstoqueDto estoque);

		public abstract TipoEstoqueBaseViewModel ViewModelBase { get; }

		public override void Dispose()
		{
			ViewModelBase?.Dispose();
			base.Dispose();
		}
	}

	public abstract class TipoEstoque<TViewModel> : TipoEstoque, ITipoEstoque<TViewModel> where TViewModel : TipoEstoqueBaseViewModel
    {
        protected TipoEstoque(EstoqueDto estoqueDto)
		{
			// Needs TViewModel to have a public constructor taking an EstoqueDto; otherwise
			// Activator throws at runtime.
			ViewModel = (TViewModel)Activator.CreateInstance(typeof(TViewModel), estoqueDto);
		}

		/// <summary>
		/// Normal does not override this, so its description is its class name.
		/// </summary>
		public override string Descricao => GetType().Name;

		public override EstoqueDto EstoqueDto => ViewModel.Dto;

		public TViewModel ViewModel { get; }

		public override TipoEstoqueBaseViewModel ViewModelBase => ViewModel;

		public override void SetarEstoqueProdutoEmpresa(EstoqueDto estoque)
		{
			ViewModel.SetarEstoqueProdutoEmpresa(estoque);
		}
	}

	public abstract class TipoEstoqueBaseViewModel : ViewModelDtoBase<EstoqueDto>
	{
		protected EstoqueDto _estoqueProdutoEmpresa;

		/// <summary>
		/// Set via ActionSetarQuantidade and invoked only if assigned.
		/// </summary>
		protected Action SetarQuantidade;

		protected TipoEstoqueBaseViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
			QuantidadeVisivel = System.Windows.Visibility.Visible;
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter EstoqueCommandParameter => ObterCommandParameter();

		public System.Windows.Visibility QuantidadeVisivel
		{
			get => GetProperty(() => QuantidadeVisivel);
			set => SetProperty(() => QuantidadeVisivel, value);
		}

		public virtual decimal Quantidade
		{
			get => GetProperty(() => Quantidade);
			set => SetProperty(() => Quantidade, value, () => Dto.Quantidade = Quantidade);
		}

		public void VerificarEstoque(IEstoque viewModelBase)
		{
			// Alerts apply only when company stock is known and has the same Id as this DTO.
			if (HelperObject.IsNull(_estoqueProdutoEmpresa) || Dto.Id != _estoqueProdutoEmpresa.Id) return;

			// The `as` casts give null when the view model is not an entry (or exit) screen, and
			// each check then returns at once.
			VerificarQuantidadeMaxima(viewModelBase as IEstoqueEntrada);
			VerificarQuantidadeMinima(viewModelBase as IEstoqueSaida);
		}

		public void VerificarQuantidadeMinima(IEstoqueSaida estoqueSaida)
		{
			if (HelperObject.IsNull(estoqueSaida)) return;

			if (!Models.DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor) return;

			// Example: stock 10, minimum 3, quantity 7 gives 3 ≤ 3 and an alert. A minimum of 0
			// turns the check off.
			if ((_estoqueProdutoEmpresa.Quantidade - Quantidade) <= _estoqueProdutoEmpresa.QuantidadeMinima && _estoqueProdutoEmpresa.QuantidadeMinima > 0)
				DialogoFactory.MostrarDialogoConfirma("Quantidade mínima em estoque atingida.", false, System.Windows.HorizontalAlignment.Center);
		}

		public void VerificarQuantidadeMaxima(IEstoqueEntrada estoqueEntrada)
		{
			if (HelperObject.IsNull(estoqueEntrada)) return;

			if (!Models.DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor) return;

			// Example: stock 10, maximum 15, quantity 5 gives 15 ≥ 15 and an alert. A maximum of 0
			// turns the check off.
			if ((_estoqueProdutoEmpresa.Quantidade + Quantidade) >= _estoqueProdutoEmpresa.QuantidadeMaxima && _estoqueProdutoEmpresa.QuantidadeMaxima > 0)
				DialogoFactory.MostrarDialogoConfirma("Quantidade máxima em estoque atingida.", false, System.Windows.HorizontalAlignment.Center);
		}

		public abstract MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter ObterCommandParameter();

		public abstract string Descricao { get; }
		public abstract string Titulo { get; }

		public virtual void SetarEstoqueProdutoEmpresa(EstoqueDto estoque)
		{
			_estoqueProdutoEmpresa = estoque;
		}

		public void ActionSetarQuantidade(Action setarQuantidade)
		{
			SetarQuantidade = setarQuantidade;
		}

		public override void ProjectedAsViewModel()
		{
			// Reloads Quantidade from the DTO; the setter writes it straight back to
			// Dto.Quantidade.
			Quantidade = Dto.Quantidade;

			RaisePropertyChanged(() => EstoqueCommandParameter);
		}
	}

	public abstract class TipoEstoqueBaseViewModel<TViewModel> : TipoEstoqueBaseViewModel where TViewModel : class, IEstoque, MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelPrincipal
	{
		public TViewModel ViewModel;

		protected TipoEstoqueBaseViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
			// The inner view model receives the same DTO instance, so both edit one object.
			ViewModel = Activator.CreateInstance(typeof(TViewModel), Dto) as TViewModel;
		}

		/// <summary>
		/// Sets the field directly instead of calling base, then passes the stock to the inner view
		/// model and rebuilds the command parameter.
		/// </summary>
		public override void SetarEstoqueProdutoEmpresa(EstoqueDto estoque)
		{
			_estoqueProdutoEmpresa = estoque;
			ViewModel.SetarEstoqueProdutoEmpresa(_estoqueProdutoEmpresa);
			RaisePropertyChanged(() => EstoqueCommandParameter);
		}

		public override void Dispose()
		{
			// Disposes the inner view model before the base.
			ViewModel.Dispose();
			base.Dispose();
		}
	}
}
