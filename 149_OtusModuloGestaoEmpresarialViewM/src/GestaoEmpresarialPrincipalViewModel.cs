/*
 * Hosts the business-management screen and holds the list of business-management view models it
 * shows. Each time navigation parameters arrive, it asks the operating-mode service for the view
 * models that match them and moves the list to the first entry. The constructor builds six
 * commands, each paired with its own can-execute check. Dispose removes the parameter handler
 * before it disposes and clears the list, so a late navigation cannot rebuild a list that is being
 * torn down.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoEmpresarial.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels
{
	public partial class GestaoEmpresarialPrincipalViewModel : BaseMinimizar
	{
		/// <summary>
		/// Chooses which view models a given set of navigation parameters produces.
		/// </summary>
		private readonly IModoFuncionamentoService _modoFuncionamentoService;

		public ICommand ExibirDadosGraficosCommand { get; set; }
		public ICommand ExibirDadosMovimentacoesCommand { get; set; }
		public ICommand ExibirDadosFinanceirosCommand { get; set; }
		public ICommand ExibirDadosProdutosServicosCommand { get; set; }
		public ICommand ExibirDadosPessoasCommand { get; set; }
		public ICommand ExibirDadosConhecimentosTransporteEletronicoCommand { get; set; }

		public Lista<IViewModelGestaoEmpresarial> ViewModels
		{
			get { return this.GetProperty(() => ViewModels); }
			set { this.SetProperty(() => ViewModels, value); }
		}

		/// <summary>
		/// Only the service is stored here; the view-model list stays null until parameters arrive.
		/// </summary>
		public GestaoEmpresarialPrincipalViewModel(IModoFuncionamentoService modoFuncionamentoService)
		{
			this._modoFuncionamentoService = modoFuncionamentoService;

			this.ExibirDadosGraficosCommand = new DelegateCommand(ExibirDadosGraficos, PodeExibirGraficos);
			this.ExibirDadosMovimentacoesCommand = new DelegateCommand(ExibirDadosMovimentacoes, PodeExibirDadosMovimentacoes);
			this.ExibirDadosFinanceirosCommand = new DelegateCommand(ExibirDadosFinanceiros, PodeExibirDadosFinanceiros);
			this.ExibirDadosProdutosServicosCommand = new DelegateCommand(ExibirDadosProdutosServicos, PodeExibirDadosProdutosServicos);
			this.ExibirDadosPessoasCommand = new DelegateCommand(ExibirDadosPessoas, PodeExibirDadosPessoas);
			this.ExibirDadosConhecimentosTransporteEletronicoCommand = new DelegateCommand(ExibirDadosConhecimentosTransporteEletronico, PodeExibirDadosConhecimentosTransporteEletronico);
		}

		protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
		{
			base.OnParametroInformado(sender, navigationParameters);

			// A new list is created on every call, so view models from a previous navigation are
			// not kept alongside the new ones.
			this.ViewModels = new Lista<IViewModelGestaoEmpresarial>();

			this.ViewModels.Adicionar(this._modoFuncionamentoService.ObterViewModels(navigationParameters));

			// Without this step the list has no current entry until the user picks one.
			this.ViewModels.PosicionarNoPrimeiro();
		}

		public override void Dispose()
		{
			this.ParametroInformado -= OnParametroInformado;

			this.ViewModels?.Dispose();
			this.ViewModels = null;

			// The base class disposes last, after this class has released everything it owns.
			base.Dispose();
		}
	}
}
