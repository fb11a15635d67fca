/*
 * Shows the live progress of a running installer task. The constructor subscribes to four events
 * of the installation event service. Each handler copies its payload into a bindable property, so
 * the bound view updates as the task reports. It can also build the initial form from the same
 * color and services it received. Its Avancar does nothing.
 */
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Modulos.Iniciais.Views.InstalacoesView;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class InstalacaoViewModel : BindableBase, IViewModelBase
    {
        private readonly IEventosDeInstalacaoService _eventos;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;
        public ICor Cor { get; }

        public bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }
        public InstalacaoViewModel(ICor cor,
            IEventosDeInstalacaoService eventos,
            IArquivoService arquivoService,
            IRegistroWindowsService registroWindowsService)
        {
            _eventos = eventos;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;
            Cor = cor;
            // The progress bar stays hidden until MostrarProgressbarEvent sends a visibility.
            Valido = true;
            MostrarProgressBar = Visibility.Collapsed;
            // These lambdas capture this instance and are never unsubscribed. As a result, the
            // event service keeps the view model reachable for as long as the service lives.
            eventos.DetalhesDaTarefaEvent += (sender, s, sistema) =>
            {
                // One event updates both the detail text and the system it refers to, so they stay
                // paired.
                DetalhesDoProcesso = s;
                Sistema = sistema;
            };

            // The reported value is stored as given, with no range check or scaling.
            eventos.ReportarProgressoEvent += (sender, d) => { ValorProgresso = d; };
            eventos.MostrarProgressbarEvent += (sender, visibility) => { MostrarProgressBar = visibility; };
            eventos.ValorIndeterminadoEvent += (sender, b) => { ValorIndeterminado = b; };
        }

        public IFormulario CriarFormulario()
        {
            // Each call creates a new form, sharing the color and the three services injected
            // here.
            return new InicialFormulario(Cor, _eventos, _arquivoService, _registroWindowsService);
        }

        public string DetalhesDoProcesso
        {
            get { return GetProperty(() => DetalhesDoProcesso); }
            set { SetProperty(() => DetalhesDoProcesso, value); }
        }

        public bool ValorIndeterminado
        {
            get { return GetProperty(() => ValorIndeterminado); }
            set { SetProperty(() => ValorIndeterminado, value); }
        }

        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        public decimal ValorProgresso
        {
            get { return GetProperty(() => ValorProgresso); }
            set { SetProperty(() => ValorProgresso, value); }
        }

        public SistemaBase Sistema
        {
            get { return GetProperty(() => Sistema); }
            set { SetProperty(() => Sistema, value); }
        }
        public string DescricaoBotaoAvancar => "Instalar";

        public void Avancar()
        {
        }
    }
}
