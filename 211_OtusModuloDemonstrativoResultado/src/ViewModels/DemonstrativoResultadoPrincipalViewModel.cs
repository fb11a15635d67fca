/*
 * Main view model of the result statement screen. The constructor builds five commands, three of
 * which also get an availability predicate. When a navigation parameter arrives through the base
 * class event, the view model asks the operating-mode service for the matching child view models,
 * puts them in a new list and moves to the first one. Dispose detaches that handler, then disposes
 * and clears the list before the base disposal.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels
{
    public partial class DemonstrativoResultadoPrincipalViewModel : BaseMinimizar
    {
        private readonly IModoFuncionamentoService _modoFuncionamentoService;

        public DemonstrativoResultadoPrincipalViewModel(
            IModoFuncionamentoService modoFuncionamentoService) 
        {
            _modoFuncionamentoService = modoFuncionamentoService;

            // The second delegate decides whether the command can run, so each of these three
            // actions can be disabled.
            ExibirDadosFinanceirosCommand = new DelegateCommand(ExibirDadosFinanceiros, PodeExibirDadosFinanceiros);
            ExibirDadosInventarioCommand = new DelegateCommand(ExibirDadosInventario, PodeExibirDadosInventario);
            ExibirDadosCustoLucroMercadoriaCommand = new DelegateCommand(ExibirDadosCustoLucroMercadoria,  PodeExibirDadosCustoLucroMercadoria);

            // These two analysis commands have no predicate, so they can always run.
            ExibirAnaliseFinanceiraCommand = new DelegateCommand(ExibirAnaliseFinanceira);
            ExibirAnaliseGeralCommand = new DelegateCommand(ExibirAnaliseGeral);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // A fresh list is built on every parameter event, so entries from an earlier
            // navigation are not carried over.
            ViewModels = new Lista<IViewModelDemonstrativoResultado>();
            ViewModels.Adicionar(_modoFuncionamentoService.ObterViewModels(navigationParameters));
            ViewModels.PosicionarNoPrimeiro();
        }

        public Lista<IViewModelDemonstrativoResultado> ViewModels
        {
            // GetProperty and SetProperty give change notification, so a view bound to this list
            // refreshes when the list is replaced.
            get => GetProperty(() => ViewModels);
            set => SetProperty(() => ViewModels, value);
        }

        public ICommand ExibirDadosFinanceirosCommand { get; set; }
        public ICommand ExibirDadosInventarioCommand { get; set; }
        public ICommand ExibirDadosCustoLucroMercadoriaCommand { get; set; }

        public ICommand ExibirAnaliseFinanceiraCommand { get; set; }
        public ICommand ExibirAnaliseGeralCommand { get; set; }

        public override void Dispose()
        {
            // Unsubscribing first keeps a late parameter event from refilling the list while it is
            // being torn down.
            ParametroInformado -= OnParametroInformado;

            ViewModels?.Dispose();
            ViewModels = null;

            base.Dispose();
        }
    }
}
