/*
 * View model for a cash-flow detail screen. The constructor first fetches the accounts with
 * balances, then runs a search. The accounts fill a selectable list whose selection change
 * triggers another search. Each search fetches a FluxoCaixaDto and passes its pending items
 * through ProcessarItens, which can merge them by month. The print command captures a grid
 * sub-report, which ObterRelatorio later puts into the report with the current DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.FluxosCaixa.Reports;
using DevExpress.Mvvm.DataAnnotations;
using System.Threading.Tasks;

namespace Otus.Modulo.FluxosCaixa.ViewModels
{
	public class FluxoCaixaFichaViewModel : NavigationBase, IViewModelImprimirGrid
	{
		#region Fields

		private readonly IWService _service;
		private readonly ISessao _sessao;
		private readonly IImpressaoRelatorioService _impressaoRelatorioService;
		private XtraReport _subReportGridControl;
		private IEnumerable<ContaDto> _saldosConta;

		#endregion
		#region Constructor
		public FluxoCaixaFichaViewModel(IWService service, ISessao sessao, IImpressaoRelatorioService impressaoRelatorioService) : base("")
		{
			// This runs before the service is assigned, so the AdicionarContas callback stops at
			// the _saldosConta guard. The real list is built by ObterContas.
			SomenteAtivas = true;
			_service = service;
			_sessao = sessao;
			_impressaoRelatorioService = impressaoRelatorioService;
			// This must come before Pesquisar, which reads Contas.ItemSelecionado.
			ObterContas();
			PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
			DataInicial = DateTime.Today;
			DataFinal = DateTime.Today.AddMonths(1);
			ImprimirCommand = new DelegateCommand<object>(Imprimir, PodeImprimir);
			// The first search covers today to one month ahead.
			Pesquisar();
		}
		#endregion
		#region Properties

		public DateTime DataInicial
		{
			get { return GetProperty(() => DataInicial); }
			set { SetProperty(() => DataInicial, value); }
		}
		public DateTime DataFinal
		{
			get { return GetProperty(() => DataFinal); }
			set { SetProperty(() => DataFinal, value); }
		}
		public bool Consolidado
		{
			get { return GetProperty(() => Consolidado); }
			set { SetProperty(() => Consolidado, value); }
		}
		public bool SomenteAtivas
		{
			get { return GetProperty(() => SomenteAtivas); }
			set { SetProperty(() => SomenteAtivas, value, () => { AdicionarContas(value); }); }
		}
		public Visibility PermiteConsolidado
		{
			// Visible only when the selected profile's company is the head office and
			// Perfis.Numero exceeds 1.
			get { return _sessao.Perfis.ItemSelecionado.Empresa.IsMatriz && _sessao.Perfis.Numero > 1 ? Visibility.Visible : Visibility.Collapsed; }
		}
		public bool Mensal
		{
			get { return GetProperty(() => Mensal); }
			// Switching between monthly and daily views fetches the data again instead of
			// regrouping the current items.
			set { SetProperty(() => Mensal, value, Pesquisar); }
		}
		public Lista<ContaDto> Contas
		{
			get { return GetProperty(() => Contas); }
			set { SetProperty(() => Contas, value); }
		}
		public IEnumerable<FluxoCaixaItemDto> Itens
		{
			get { return GetProperty(() => Itens); }
			set { SetProperty(() => Itens, ProcessarItens(value)); }
		}
		IEnumerable<FluxoCaixaItemDto> ProcessarItens(IEnumerable<FluxoCaixaItemDto> itens)
		{
			// With Mensal on, items are merged per calendar month, keeping the service's order
			// inside each group. For example, Jan 5 (Receber 100, Pagar 30) and Jan 20 (Receber
			// 50, Pagar 0) become one item: Receber 150, Pagar 30, Saldo 120, Data Jan 20.
			// SaldoAnterior comes from the first item and SaldoFinal from the last. The result is
			// written back to the DTO so the report sees the same rows. It reads FluxoCaixaDto, so
			// that must be set before Itens.
			FluxoCaixaDto.ItensPendentes = !Mensal ?
				itens : itens.GroupBy(x => new { x.Data.Month, x.Data.Year })
				.Select(lista => new FluxoCaixaItemDto()
				{
					Pagar = lista.Sum(x => x.Pagar),
					Receber = lista.Sum(x => x.Receber),
					SaldoAnterior = lista.First().SaldoAnterior,
					Saldo = lista.Sum(x => x.Receber) - lista.Sum(x => x.Pagar),
					SaldoFinal = lista.Last().SaldoFinal,
					Data = lista.Last().Data
				});
			return FluxoCaixaDto.ItensPendentes;
		}
		#endregion

		#region Commands
		private void ObterContas()
		{
			// The accounts are fetched with whatever Consolidado holds at the time of the call.
			_saldosConta = _service.Canal<IContaModuleService, IEnumerable<ContaDto>>(x => x.ObterContasComSaldo(Consolidado));
			AdicionarContas(SomenteAtivas);
		}
		private void AdicionarContas(bool somenteAtivas)
		{
			if (_saldosConta.IsNull()) return;
			var saldosConta = somenteAtivas ? _saldosConta.Where(x => x.Ativo) : _saldosConta;
			// A synthetic first entry with no Id stands for all accounts and carries the total
			// balance. For example, an active account A (100) and an inactive B (50) give [Todas
			// 100, A] when only active ones are shown, and [Todas 150, A, B] otherwise.
			var lista = new List<ContaDto>(new[] { 
				new ContaDto
                {
					Descricao = "Todas as contas", 
					Saldo = saldosConta.Sum(x => x.Saldo)
				}
            });
			lista.AddRange(saldosConta);
			// Each call makes a new list and subscribes to its selection changes. Positioning on
			// the first entry happens before the subscription is added.
			Contas = new Lista<ContaDto>();
			Contas.Adicionar(lista);
			Contas.PosicionarNoPrimeiro();
			Contas.WhenAlterouItemSelecionado.Subscribe(x => Pesquisar());
		}
		private void Pesquisar()
		{
			var parametro = new FluxoCaixaBaseDto
			{
				Consolidado = Consolidado,
				DataInicial = DataInicial,
				DataFinal = DataFinal,
				ContaId = Contas.ItemSelecionado.Id,
				IdEmpresa = _sessao.Perfis.ItemSelecionado.Empresa.Id
			};
			// The DTO is assigned before Itens because ProcessarItens writes into it.
			FluxoCaixaDto = _service.Canal<IFluxoCaixaModuleService, FluxoCaixaDto>(x => x.Obter(parametro));
			Itens = FluxoCaixaDto.ItensPendentes;
		}

		public FluxoCaixaDto FluxoCaixaDto
		{
			get { return GetProperty(() => FluxoCaixaDto); }
			set { SetProperty(() => FluxoCaixaDto, value); }
		}
		protected virtual bool PodePesquisar()
		{
			// This check only guards the command. Other paths call Pesquisar directly without it.
			return DataInicial <= DataFinal;
		}
		private bool PodeImprimir(object arg)
		{
			return FluxoCaixaDto != null;
		}
		private void Imprimir(object obj)
		{

			// ObterRelatorio puts this sub-report into the report, so it must be captured before
			// printing.
			_subReportGridControl = _impressaoRelatorioService.ObterSubReportGridControl(this, obj as FrameworkElement);
			_impressaoRelatorioService.ImprimirRelatorio(this);
		}
		#endregion
		public ICommand PesquisarCommand { get; set; }
		public ICommand ImprimirCommand { get; set; }

		public string TituloRelatorio
		{
			get
			{
				// A blank Id identifies the all-accounts entry.
				return string.IsNullOrWhiteSpace(Contas.ItemSelecionado.Id) ? "Fluxo de Caixa" : string.Format("Fluxo de Caixa - Conta: {0}", Contas.ItemSelecionado.Descricao);
			}
		}
		public string SubTituloRelatorio
		{
			get
			{
				return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataInicial, DataFinal);
			}
		}
		public string TagProperty
		{
			get { return "FluxoCaixaGridControl"; }
		}

		public async Task<XtraReport> ObterRelatorio()
		{
			// The report is built on a task, with the chart chosen by Mensal.
			return await Task.Factory.StartNew(() => Relatorio.Criar().ComGrafico(Mensal).ComDto(
				FluxoCaixaDto).ComSubReport(_subReportGridControl).Build());
		}

		public bool Retrato
		{
            get { return true; }
		}
	}
}
