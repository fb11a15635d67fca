/*
 * Registers the cost simulator views for navigation and drives the cost sheet screen. The sheet is
 * filled from a chosen product or from a budget item passed in navigation. It then loads simulator
 * parameters from the service once and recalculates labour, indirect cost, cost price and sale
 * price through CalculosIndustriaService whenever an input changes. The resulting prices go either
 * to the product service or to a caller-supplied callback, which then closes the view. Printing
 * hands the view model itself to the report builder.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.SimuladorCustos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.SimuladorCustos
{
	/// <summary>
	/// OnDemand means Prism loads this module only when it is requested by name, not at startup.
	/// </summary>
	[Module(ModuleName = "SimuladorCustoModulo", OnDemand = true)]
	public class SimuladorCustoModulo : IModule
	{
		private readonly IUnityContainer _container;

		public SimuladorCustoModulo(IUnityContainer container)
		{
			_container = container;
		}

		/// <summary>
		/// Registration makes both views reachable by type name through region navigation once the
		/// module has been loaded.
		/// </summary>
		public void Initialize()
		{
			_container.RegisterTypeForNavigation<SimuladorCustosView>();
			_container.RegisterTypeForNavigation<SimuladorCustoFichaView>();
		}
	}
}

namespace Otus.Modulo.SimuladorCustos.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows.Input;
	using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
	using MelriRa.Application.Main.Dto.Industrias.Custos;
	using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
	using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
	using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
	using Modulo.SimuladorCustos.Reports;
	using Otus.Infraestrutura.Interfaces;
	using Prism.Modularity;
	using Prism.Regions;
	using DevExpress.Mvvm;
	using DevExpress.XtraReports.UI;
	using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
	using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
	using MelriRa.Infrastructure.Crosscutting.Enum;
	using MelriRa.Infrastructure.Crosscutting.Interfaces;

	/// <summary>
	/// Holds the inputs, the three calculation results and the derived prices for one product or
	/// budget item.
	/// </summary>
	public class SimuladorCustoFichaViewModel : NavigationBase, IViewModelItemImprimirRelatorio
	{
		private readonly IWService _service;
		private readonly IImpressaoRelatorioService _impressaoRelatorioService;
		/// <summary>
		/// Set only when navigation supplies a price callback; when present, AplicarPrecos hands
		/// the price to it instead of calling the service.
		/// </summary>
		private Action<PrecoDto> _aplicarPrecoDto;
		/// <summary>
		/// Non-null once the screen was opened for a budget item, which disables product search and
		/// raw-material cost refresh.
		/// </summary>
		private ItemOrcamentoIndustriaDto _itemOrcamento;

		public SimuladorCustoFichaViewModel(IWService service, IModuleManager moduleManager, IImpressaoRelatorioService impressaoRelatorioService)
			: base(string.Empty)
		{
			// Loads the product module on demand before PesquisarProduto navigates to
			// ProdutoServicoListaView.
			moduleManager.LoadModule("ProdutoServicoModulo");
			ParametroInformado += OnParametroInformado;
			_service = service;
			_impressaoRelatorioService = impressaoRelatorioService;

			// A null-object cost lets Calcular read TotalIncidencias before any cost is chosen.
			Custo = new CustoDtoNull();
			PesquisarProdutoCommand = new DelegateCommand(PesquisarProduto, PodePesquisarProduto);
			PesquisarCustoCommand = new DelegateCommand(PesquisarCusto, PodePesquisarCusto);
			RecalcularCommand = new DelegateCommand(Recalcular, PodeRecalcular);
			AplicarPrecosCommand = new DelegateCommand(AplicarPrecos, PodeAplicarPrecos);
			ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);

			// Default calculation objects give the bindings values until the parameters arrive and
			// the first real calculation runs.
			CalculoMaoObraDireta = CalculoMaoObraDireta.ObterDefault();
			CalculoCustoIndireto = CalculoCustoIndireto.ObterDefault();
			CalculoSimuladorCusto = CalculoSimuladorCusto.ObterDefault();

			AtualizarCustosMateriasPrimasCommand = new AsyncCommand(AtualizarCustosMateriasPrimasAsync, PodeAtualizarCustosMateriasPrimas);
		}

		/// <summary>
		/// Has no change callback, so assigning it alone does not recalculate;
		/// PreencherFichaTecnica sets it before the properties that do.
		/// </summary>
		public decimal TempoProducao { get; protected set; }
		public ProdutoServicoEmpresaDto Produto { get { return GetProperty(() => Produto); } set { SetProperty(() => Produto, value); } }

		[Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Produto' é obrigatório.")]
		public string ProdutoDescricao { get { return GetProperty(() => ProdutoDescricao); } set { SetProperty(() => ProdutoDescricao, value); } }
		public CustoDto Custo { get { return GetProperty(() => Custo); } set { SetProperty(() => Custo, value); } }
		public SimuladorCustoDto Parametros { get { return GetProperty(() => Parametros); } set { SetProperty(() => Parametros, value); } }
		public CalculoMaoObraDireta CalculoMaoObraDireta { get { return GetProperty(() => CalculoMaoObraDireta); } set { SetProperty(() => CalculoMaoObraDireta, value); } }
		public CalculoCustoIndireto CalculoCustoIndireto { get { return GetProperty(() => CalculoCustoIndireto); } set { SetProperty(() => CalculoCustoIndireto, value); } }
		public CalculoSimuladorCusto CalculoSimuladorCusto { get { return GetProperty(() => CalculoSimuladorCusto); } set { SetProperty(() => CalculoSimuladorCusto, value); } }
		/// <summary>
		/// Each of these three inputs passes Calcular to SetProperty, so editing them on screen
		/// recalculates the prices.
		/// </summary>
		public decimal OutrosCustos { get { return GetProperty(() => OutrosCustos); } set { SetProperty(() => OutrosCustos, value, Calcular); } }
		public decimal ValorCustoMateriaPrima { get { return GetProperty(() => ValorCustoMateriaPrima); } set { SetProperty(() => ValorCustoMateriaPrima, value, Calcular); } }
		public decimal PrevisaoProducao { get { return GetProperty(() => PrevisaoProducao); } set { SetProperty(() => PrevisaoProducao, value, Calcular); } }
		/// <summary>
		/// Unlike the others, Calcular runs after every assignment, including assignments of an
		/// unchanged value.
		/// </summary>
		public decimal PercentualLucroLiquidoDesejado { get { return GetProperty(() => PercentualLucroLiquidoDesejado); } set { SetProperty(() => PercentualLucroLiquidoDesejado, value); Calcular(); } }
		public decimal PrecoVenda { get { return GetProperty(() => PrecoVenda); } set { SetProperty(() => PrecoVenda, value); } }
		public decimal PrecoCusto { get { return GetProperty(() => PrecoCusto); } set { SetProperty(() => PrecoCusto, value); } }

		/// <summary>
		/// Copies the current inputs into Parametros, runs the shared industry calculation and
		/// publishes its three results plus sale and cost price. Without loaded parameters it does
		/// nothing, so inputs set before Obter finishes only take effect on its final Calcular.
		/// </summary>
		private void Calcular()
		{
			if (HelperObject.IsNull(Parametros))
				return;

			Parametros.OutrosCustos = OutrosCustos;
			Parametros.PrevisaoProducao = PrevisaoProducao;
			Parametros.ValorCustoMateriaPrima = ValorCustoMateriaPrima;
			Parametros.TempoProducao = TempoProducao;
			// Taken from the selected cost, so choosing another cost changes the incidences used
			// here.
			Parametros.CustoTotalIncidencias = Custo.TotalIncidencias;
			Parametros.PercentualLucroLiquidoDesejado = PercentualLucroLiquidoDesejado;

			var calculos = Otus.Infraestrutura.Services.CalculosIndustriaService.Criar().ComParametros(Parametros);
			CalculoMaoObraDireta = calculos.CalculoMaoObraDireta;
			CalculoCustoIndireto = calculos.CalculoCustoIndireto;
			CalculoSimuladorCusto = calculos.CalculoSimuladorCusto;

			PrecoVenda = CalculoSimuladorCusto.PrecoVenda;
			PrecoCusto = CalculoSimuladorCusto.PrecoCusto;
		}

		public ICommand PesquisarProdutoCommand { get; set; }
		public ICommand PesquisarCustoCommand { get; set; }
		public ICommand RecalcularCommand { get; set; }
		public ICommand AplicarPrecosCommand { get; set; }
		public ICommand ImprimirCommand { get; set; }
		public ICommand AtualizarCustosMateriasPrimasCommand { get; set; }

		private void PesquisarProduto()
		{
			// The validation rejects items whose type is Servico, so only products reach
			// PreencherProdutoProduzido.
			Navegar(new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", PreencherProdutoProduzido,
				new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo != TipoProdutoServico.Servico, "Selecione um registro do tipo 'Produto'!")));
		}

		private void PreencherProdutoProduzido(ProdutoServicoEmpresaDto dto)
		{
			Produto = dto;
			ProdutoDescricao = Produto != null ? Produto.ProdutoServico.Descricao : String.Empty;
			PreencherFichaTecnica(dto.ProdutoEmpresa.FichaTecnica);
		}

		private bool PodePesquisarProduto()
		{
			// Searching for another product is blocked while editing a budget item.
			return _itemOrcamento.IsNull();
		}

		private void PesquisarCusto()
		{
			// Setting the profit percentage after the cost triggers Calcular with the new cost's
			// incidences already in place.
			Navegar(new SelecaoCommandParameter<CustoDto>("CustoListaView", custoDto => {
				Custo = custoDto;
				PercentualLucroLiquidoDesejado = custoDto.PercentualLucro;
			}, true));
		}

		private bool PodePesquisarCusto()
		{
			return Produto != null;
		}

		private void Recalcular()
		{
			Calcular();
		}

		private bool PodeRecalcular()
		{
			return !String.IsNullOrWhiteSpace(ProdutoDescricao) && Parametros.IsNotNull();
		}

		private void AplicarPrecos()
		{
			// Nothing is changed unless the user answers Yes.
			if (DialogoFactory.MostrarDialogoSimNao($"Deseja atualizar os preços de custo e venda do produto {ProdutoDescricao}?") != System.Windows.MessageBoxResult.Yes)
				return;

			try
			{
				// When the product already has a price, that object is updated in place; otherwise
				// a fresh one with empty cost and sale parts is built.
				var preco = Produto?.Preco ?? new PrecoDto
												{
													Custo = new PrecoBaseDto(),
													Venda = new PrecoBaseDto()
												};

				preco.Venda.Valor = PrecoVenda;
				preco.Custo.Valor = PrecoCusto;

				// Without a callback the prices are saved for the product and the user is told;
				// with one the caller receives the price and the view closes.
				if (_aplicarPrecoDto.IsNull())
				{
					_service.Canal<IProdutoServicoModuleService>(x => x.AtualizarPrecosAsync(new List<PrecoDto> { preco }));
					DialogoFactory.MostrarDialogoConfirma("Preços atualizados.");
				}
				else
				{
					_aplicarPrecoDto.Invoke(preco);
					FecharView();
				}
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		private bool PodeAplicarPrecos()
		{
			// A zero or negative sale price cannot be applied.
			return PrecoVenda > 0 && !String.IsNullOrWhiteSpace(ProdutoDescricao);
		}

		private void Imprimir()
		{
			_impressaoRelatorioService.ImprimirRelatorio(this);
		}

		private bool PodeImprimir()
		{
			return !String.IsNullOrWhiteSpace(ProdutoDescricao) && Parametros.IsNotNull();
		}

		private void Obter()
		{
			// Fetches the simulator parameters and calculates once they arrive; a failed call only
			// shows the exception and leaves Parametros null, so Recalcular and Imprimir stay
			// disabled.
			_service.Canal<ISimuladorCustoModuleService, Task<SimuladorCustoDto>>(x => x.Obter(true))
					.ContinueWith(task => {
										if (task.IsFaulted)
										{
											HelperException.ShowLastException(task.Exception);
											return;
										}
										Parametros = task.Result;
										Calcular();
									});
		}

		private async Task AtualizarCustosMateriasPrimasAsync()
		{
			if (DialogoFactory.MostrarDialogoSimNao("Confirma a atualização dos custos das matérias-primas?") != System.Windows.MessageBoxResult.Yes)
				return;

			try
			{

				// The service recalculates the product's raw-material costs and returns the
				// product; assigning the new value triggers Calcular.
				var produto = await _service.Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(x => x.AtualizarCustosMateriasPrimas(Produto.Id));
				ValorCustoMateriaPrima = produto.ProdutoEmpresa.FichaTecnica.ValorCustoMateriaPrima;
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
		}

		private bool PodeAtualizarCustosMateriasPrimas()
		{
			return _itemOrcamento.IsNull() && Produto.IsNotNull();
		}

		/// <summary>
		/// The three navigation entries are read independently, so a single navigation may fill a
		/// product, register a price callback and load a budget item.
		/// </summary>
		private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
		{
			var produtoServicoEmpresaDto = navigationParameters["ProdutoServicoEmpresaDto"] as ProdutoServicoEmpresaDto;
			if (produtoServicoEmpresaDto.IsNotNull())
			{
				PreencherProdutoProduzido(produtoServicoEmpresaDto);
			}

			// The callback is stored under the callback type's short name, not under a fixed
			// string key.
			var selecaoCommandParameter = navigationParameters[typeof(SelecaoNavigateParameterCallBack<PrecoDto>).Name] as SelecaoNavigateParameterCallBack<PrecoDto>;
			if (selecaoCommandParameter.IsNotNull())
			{
				_aplicarPrecoDto = selecaoCommandParameter.CallBack;
			}

			var itemOrcamentoIndustriaDto = navigationParameters["ItemOrcamentoIndustriaDto"] as ItemOrcamentoIndustriaDto;
			if (itemOrcamentoIndustriaDto.IsNotNull())
			{
				PreencherItemOrcamento(itemOrcamentoIndustriaDto);
			}
		}

		private void PreencherItemOrcamento(ItemOrcamentoIndustriaDto itemOrcamentoIndustriaDto)
		{
			_itemOrcamento = itemOrcamentoIndustriaDto;
			ProdutoDescricao = itemOrcamentoIndustriaDto.Descricao;
			PreencherFichaTecnica(itemOrcamentoIndustriaDto.FichaTecnica);
		}

		/// <summary>
		/// TempoProducao and Custo are set first so the Calcular calls triggered by the following
		/// setters already use them.
		/// </summary>
		private void PreencherFichaTecnica(FichaTecnicaDto fichaTecnicaDto)
		{
			TempoProducao = fichaTecnicaDto.TempoProducao;
			// Picks the cost whose Id equals CustoReferencia; with costs 1 and 2 and reference 2
			// the second is used, while reference 3 falls back to the null-object cost.
			Custo = fichaTecnicaDto.Custos.FirstOrDefault(x => x.Id.Equals(fichaTecnicaDto.CustoReferencia)) ?? new CustoDtoNull();
			PercentualLucroLiquidoDesejado = Custo.PercentualLucro;
			OutrosCustos = fichaTecnicaDto.OutrosCustos;
			PrevisaoProducao = fichaTecnicaDto.PrevisaoProducao;
			ValorCustoMateriaPrima = fichaTecnicaDto.ValorCustoMateriaPrima;

			// Parameters are requested only the first time; later sheets reuse them.
			if (Parametros.IsNull())
				Obter();
		}

		//Relatorio
		public string TituloRelatorio => "Simulador de custos";
		public string SubTituloRelatorio => ProdutoDescricao;
		public bool Retrato => true;

		/// <summary>
		/// Builds the report on a background task from this view model's current values.
		/// </summary>
		public Task<XtraReport> ObterRelatorio()
		{
			return System.Threading.Tasks.Task.Factory
								   .StartNew(() => RelatorioSimuladorCusto.Criar()
																		  .ComViewModel(this)
																		  .Build());
		}
	}
}
