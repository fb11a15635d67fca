/*
 * Holds two classes for the update step. AtualizacaoAbaViewModel wraps a view model in a tab
 * titled "Atualização". AtualizacaoViewModel subscribes to four events of the events service and
 * copies their arguments into bindable properties for process details, progress, progress-bar
 * visibility and the indeterminate flag. It loads the installed systems once, when it is
 * constructed, and shares them with InstaladorBase through that class's static Sistemas. Its
 * Avancar runs InstaladorBase.Tarefa, which InicialFormulario sets to an Atualizar instance when
 * the update option is chosen.
 */
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using LordeTia.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Services.Extensions;
using LordeTia.Infraestrutura.Services.Utils;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp.Client;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp.Cockpit;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp.Helpers;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp.Server;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp.Service;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using LordeTia.Infraestrutura.Services.Extensions;
using LordeTia.Infraestrutura.Services.Utils;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp;
using LordeTia.Infraestrutura.Services.Utils.ConfiguraApp.Cockpit;
using LordeTia.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class AtualizacaoAbaViewModel : AbaViewModelBase
    {
        public AtualizacaoAbaViewModel(IViewModelBase viewModel) : base("Atualização", viewModel)
        {
            
        }
    }

    public class AtualizacaoViewModel : BindableBase,IViewModelBase
    {
        private readonly IEventosDeInstalacaoService _eventosDeInstalacao;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;

        public AtualizacaoViewModel(ICor cor, IEventosDeInstalacaoService eventosDeInstalacao,IArquivoService arquivoService,IRegistroWindowsService registroWindowsService)
        {
            Cor = cor;
            _eventosDeInstalacao = eventosDeInstalacao;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;
            // These lambdas capture this, and this class never unsubscribes them, so each instance
            // keeps updating for as long as the events service raises these events.
            _eventosDeInstalacao.DetalhesDaTarefaEvent += (sender, i, sistema) =>
            {
                // One event carries both the detail text and the system being processed, so the
                // two properties always change together.
                DetalhesDoProcesso = i;
                Sistema = sistema;
            };
            _eventosDeInstalacao.ReportarProgressoEvent += (sender, p) => { ValorProgresso = p; };
            _eventosDeInstalacao.MostrarProgressbarEvent += (sender, v) => MostrarProgressBar = v;
            _eventosDeInstalacao.ValorIndeterminadoEvent += (sender, b) => ValorIndeterminado = b;
            // Runs on every construction, so the installed list is read fresh each time
            // InicialFormulario builds a new AtualizacaoViewModel.
            CarregarItens();
        }


        private void CarregarItens()
        {
            // Fills InstaladorBase.SistemasInstalados, which the next three lines read, so it must
            // run first.
            InstaladorBase.CarregarListaDeSistemasInstalados(_eventosDeInstalacao, _arquivoService,
                _registroWindowsService);
            Sistemas = new ObservableCollection<SistemaBase>(InstaladorBase.SistemasInstalados);
            // An empty installed list leaves Valido false.
            Valido = InstaladorBase.SistemasInstalados.Any();
            // Stores the same collection object this view model exposes, so the static Sistemas
            // and the bound Sistemas refer to one instance.
            InstaladorBase.Sistemas = Sistemas;
        }
        
        /// <summary>
        /// Plain auto-property with no change notification, so assigning a new collection after
        /// binding will not refresh the view.
        /// </summary>
        public ObservableCollection<SistemaBase> Sistemas { get; set; }
        public ICor Cor { get; }
        public bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }

        public string DetalhesDoProcesso
        {
            get => GetProperty(() => DetalhesDoProcesso);
            set => SetProperty(() => DetalhesDoProcesso, value);
        }

        public decimal ValorProgresso
        {
            get => GetProperty(() => ValorProgresso);
            set => SetProperty(() => ValorProgresso, value);
        }

        public bool ValorIndeterminado
        {
            get => GetProperty(() => ValorIndeterminado);
            set => SetProperty(() => ValorIndeterminado, value);
        }

        public Visibility MostrarProgressBar
        {
            get => GetProperty(() => MostrarProgressBar);
            set => SetProperty(() => MostrarProgressBar, value);
        }

        public SistemaBase Sistema
        {
            get => GetProperty(() => Sistema);
            set => SetProperty(() => Sistema, value);
        }

        /// <summary>
        /// InicialFormulario reads this label through the tab's ViewModel to caption its forward
        /// button.
        /// </summary>
        public string DescricaoBotaoAvancar => "Atualizar";

        /// <summary>
        /// Evaluated on every read from the static list and never raises change notification.
        /// </summary>
        public bool IsServidor => InstaladorBase.SistemasInstalados.Any(sistema => sistema is Servidor);

        public void Avancar()
        {
            InstaladorBase.Tarefa.Executar();
        }
    }
}
