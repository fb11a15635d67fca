/*
 * Ties the prices of a produced product to a technical-sheet (FichaTecnica) view model. Projection
 * starts an asynchronous fetch of cost-simulator parameters. Once they arrive, each
 * calculation-related change on the sheet copies the sheet's values into them and recomputes
 * prices. The cost price is updated directly, while a new sale price needs the user's
 * confirmation. A command opens a simulator view with a sheet-updated DTO and takes back cost and
 * sale. Dispose detaches the sheet event handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Industria;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Precos
{
	public class PrecoProdutoProduzidoViewModel : PrecoViewModel
	{
		private readonly FichaTecnicaViewModel _fichaTecnicaViewModel;
		private readonly IWService _service;
		/// <summary>
		/// Stays null until the fetch started by projection succeeds, and sheet events are ignored
		/// until then.
		/// </summary>
		private SimuladorCustoDto _simuladorCustoDto;

		public PrecoProdutoProduzidoViewModel(ProdutoServicoEmpresaDto dto,
			FichaTecnicaViewModel fichaTecnicaViewModel, IWService service)
			: base(dto, null)
		{
			_fichaTecnicaViewModel = fichaTecnicaViewModel;
			_service = service;
			_fichaTecnicaViewModel.AlterouPropriedadeCalculoPrecoEvent +=
				FichaTecnicaViewModelOnAlterouPropriedadeCalculoPrecoEvent;

			SimuladorCustoCommand =
				new DelegateCommand<object>(SimularCusto);
		}

		/// <summary>
		/// Runs on every calculation-related change raised by the sheet view model.
		/// </summary>
		private void FichaTecnicaViewModelOnAlterouPropriedadeCalculoPrecoEvent(object sender, EventArgs e)
		{
			if (_simuladorCustoDto.IsNull())
			{
				return;
			}
			var simuladorCusto = _simuladorCustoDto;
			simuladorCusto.OutrosCustos = _fichaTecnicaViewModel.OutrosCustos;
			simuladorCusto.PrevisaoProducao = _fichaTecnicaViewModel.PrevisaoProducao;
			simuladorCusto.ValorCustoMateriaPrima = _fichaTecnicaViewModel.TotalMateriaPrima;
			simuladorCusto.TempoProducao = _fichaTecnicaViewModel.Tempo;
			// Without a selected cost entry, incidences and desired net profit both fall back to
			// zero.
			simuladorCusto.CustoTotalIncidencias = _fichaTecnicaViewModel.Custos.PossuiItemSelecionado
				? _fichaTecnicaViewModel.Custos.ItemSelecionado.TotalIncidencias
				: decimal.Zero;
			simuladorCusto.PercentualLucroLiquidoDesejado = _fichaTecnicaViewModel.Custos.PossuiItemSelecionado
				? _fichaTecnicaViewModel.Custos.ItemSelecionado.PercentualLucro
				: decimal.Zero;
			var service = CalculosIndustriaService.Criar().ComParametros(simuladorCusto);
			// The cost price is always taken from the calculation, even when the result is marked
			// inconsistent.
			PrecoCusto = service.CalculoSimuladorCusto.PrecoCusto;

			// An inconsistent simulation stops here, so the sale price is never offered for
			// change.
			if (simuladorCusto.Inconsistencia)
			{
				return;
			}

			// Equal prices need no prompt.
			if (PrecoVenda == service.CalculoSimuladorCusto.PrecoVenda)
			{
				return;
			}

			// Both prices are shown with FormatarCampoValor(2, 0). Answering anything but Yes
			// keeps the current sale price.
			if (DialogoFactory.MostrarDialogoSimNao(
				$"Deseja atualizar o preço de venda de {PrecoVenda.FormatarCampoValor(2, 0)} para {service.CalculoSimuladorCusto.PrecoVenda.FormatarCampoValor(2, 0)}") ==
				MessageBoxResult.Yes)
			{
				PrecoVenda = service.CalculoSimuladorCusto.PrecoVenda;
			}
		}

		public ICommand SimuladorCustoCommand { get; set; }

		/// <summary>
		/// The command parameter must itself be the ICommand to run; any other value does nothing.
		/// </summary>
		private void SimularCusto(object obj)
		{
			var command = obj as ICommand;

			if (command.IsNull())
			{
				return;
			}
			command.Execute(ObterSelecaoCommandParameter());
		}

		public ISelecaoCommandParameter ObterSelecaoCommandParameter()
		{
			// When the "SimuladorCustoFichaView" selection returns a PrecoDto, its cost and sale
			// values overwrite the current prices.
			var selecaoCommandParameter = new SelecaoCommandParameter<PrecoDto>(
				"SimuladorCustoFichaView",
				(precoDto) =>
				{
					PrecoCusto = precoDto.Custo.Valor;
					PrecoVenda = precoDto.Venda.Valor;
				});

			var produtoServicoEmpresaDto = Dto;
			// The sheet's values are written into the DTO before it is attached under the key
			// "ProdutoServicoEmpresaDto".
			_fichaTecnicaViewModel.AtualizarDto(ref produtoServicoEmpresaDto);

			selecaoCommandParameter.AdicionarParametro(nameof(ProdutoServicoEmpresaDto),
				produtoServicoEmpresaDto);
			return selecaoCommandParameter;
		}

		public DateTime? DataUltimaVenda
		{
			get => GetProperty(() => DataUltimaVenda);
			set => SetProperty(() => DataUltimaVenda, value);
		}

		public override void ProjectedAsViewModel()
		{
			base.ProjectedAsViewModel();
			DataUltimaVenda = Dto.ProdutoEmpresa.DataUltimaVenda;
			// The fetch is started only after the base projection has run.
			ObterParametrosSimuladorCusto();
		}

		private void ObterParametrosSimuladorCusto()
		{
			if (_service.IsNull())
			{
				return;
			}

			// If the call faults, the exception is shown and the simulator DTO stays unset, so
			// later sheet events keep being ignored.
			_service.Canal<ISimuladorCustoModuleService, Task<SimuladorCustoDto>>(x=>x.ObterParaCadastro())
				.ContinueWith(task=>
				{
					if (task.IsFaulted)
					{
						HelperException.ShowLastException(task.Exception);
						return;
					}

					_simuladorCustoDto = task.Result;
				});
		}

		public override void Dispose()
		{
			// Detaching here stops the sheet view model from calling into this one after disposal.
			_fichaTecnicaViewModel.AlterouPropriedadeCalculoPrecoEvent -=
				FichaTecnicaViewModelOnAlterouPropriedadeCalculoPrecoEvent;
			base.Dispose();
		}
	}
}
