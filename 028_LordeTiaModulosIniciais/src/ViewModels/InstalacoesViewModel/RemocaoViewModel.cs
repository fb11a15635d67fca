/*
 * Drives the removal screen. It loads the installed systems into a bindable list, ties the
 * selection of dependent systems to the items they follow, and publishes the selected set to
 * InstaladorBase.Sistemas. Avancar then runs the removal task held in InstaladorBase.Tarefa.
 * Progress, detail text and the system being processed arrive through the installation events
 * service and are copied into bindable properties for the view. Its state is shared through
 * members accessed on the InstaladorBase type, so what this view model writes there is what the
 * task works on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class RemocaoViewModel : BindableBase, IViewModelBase
    {
        private readonly IEventosDeInstalacaoService _eventosDeInstalacao;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;
        public ObservableCollection<SistemaBase> Sistemas { get; set; }
        public ICor Cor { get; }

        public RemocaoViewModel(ICor cor,
                                     IEventosDeInstalacaoService eventosDeInstalacao,
                                     IArquivoService arquivoService,
                                     IRegistroWindowsService registroWindowsService)
        {
            _eventosDeInstalacao = eventosDeInstalacao;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;
            Cor = cor;
            CarregarItens();
            AssinarEventos();
        }

        /// <summary>
        /// The progress bar starts collapsed, and each installation event then updates one bindable
        /// property.
        /// </summary>
        private void AssinarEventos()
        {
            MostrarProgressBar = Visibility.Collapsed;

            // The detail event carries both the message and the system it concerns, so the text
            // and Sistema update together.
            _eventosDeInstalacao.DetalhesDaTarefaEvent += (sender, s, sistema) => { DetalhesDoProcesso = s; Sistema = sistema; };
            _eventosDeInstalacao.ReportarProgressoEvent += (sender, d) => { ValorProgresso = d; };
            _eventosDeInstalacao.MostrarProgressbarEvent += (sender, v) => { MostrarProgressBar = v; };
            _eventosDeInstalacao.ValorIndeterminadoEvent += (sender, b) => { ValorIndeterminado = b; };
        }

        private void CarregarItens()
        {
            // Fills InstaladorBase.SistemasInstalados. The first ServidorCardapio is then removed
            // from that shared list itself, not only from the local copy, so later readers of
            // SistemasInstalados no longer see it.
            InstaladorBase.CarregarListaDeSistemasInstalados(_eventosDeInstalacao, _arquivoService, _registroWindowsService);

            if (InstaladorBase.SistemasInstalados.Any(x => x.Is<ServidorCardapio>()))
            {
                InstaladorBase.SistemasInstalados.Remove(InstaladorBase.SistemasInstalados.FirstOrDefault(x => x.Is<ServidorCardapio>()));
            }
            // The added Sincronizador is not in SistemasInstalados, so it can be selected here but
            // is not counted by the Valido check in ItemChanged.
            Sistemas = new ObservableCollection<SistemaBase>(InstaladorBase.SistemasInstalados);                               
            Sistemas.Add(new Sincronizador(_eventosDeInstalacao, _arquivoService, _registroWindowsService));
            
            // Every item, the added Sincronizador included, raises ItemChanged on any property
            // change, so the selection rules rerun after each edit.
            foreach (SistemaBase item in Sistemas)
            {                
                item.PropertyChanged += ItemChanged;
            }
        }

        private void ItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // True when at least one system in SistemasInstalados is selected. Example: if only
            // Sincronizador is ticked, Valido stays false.
            Valido = InstaladorBase.SistemasInstalados.Any(x => x.Selecionado);

            // Matching uses the exact type, not Is<>, so subclasses do not match. Example:
            // selecting the Sistema item also selects Sincronizador, and below MasterRemote;
            // clearing it clears both.
            SistemaBase sincronizador = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Sincronizador));            
            if (sincronizador!= null)
            {
                SistemaBase zenrizo = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Sistema));
                if (zenrizo != null)
                {
                    sincronizador.Selecionado = zenrizo.Selecionado;
                }
            }

            // Nfse follows Servidor the same way: if Servidor is deselected, Nfse is deselected
            // with it, even if the user had ticked Nfse.
            SistemaBase nfse = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Nfse));            
            if (nfse != null)
            {
                SistemaBase servidor = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Servidor));
                if (servidor != null)
                {
                    nfse.Selecionado = servidor.Selecionado;
                }
            }

            SistemaBase masterRemote = Sistemas.FirstOrDefault(x => x.GetType() == typeof(MasterRemote));
            if (masterRemote != null)
            {
                SistemaBase zenrizo = Sistemas.FirstOrDefault(x => x.GetType() == typeof(Sistema));
                if (zenrizo != null)
                {
                    masterRemote.Selecionado = zenrizo.Selecionado;
                }
            }

            // Publishes a new list of the selected items, in display order, for the removal task.
            // With nothing selected it is an empty list.
            InstaladorBase.Sistemas = new List<SistemaBase>(Sistemas.Where(x => x.Selecionado));
        }

        public bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }

        public decimal ValorProgresso
        {
            get { return GetProperty(() => ValorProgresso); }
            set { SetProperty(() => ValorProgresso, value); }
        }

        public bool ValorIndeterminado
        {
            get { return GetProperty(() => ValorIndeterminado); }
            set { SetProperty(() => ValorIndeterminado, value); }
        }

        public string DetalhesDoProcesso
        {
            get { return GetProperty(() => DetalhesDoProcesso); }
            set { SetProperty(() => DetalhesDoProcesso, value); }
        }

        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        public SistemaBase Sistema
        {
            get { return GetProperty(() => Sistema); }
            set { SetProperty(() => Sistema, value); }


        }

        /// <summary>
        /// Caption for the advance button on this step.
        /// </summary>
        public string DescricaoBotaoAvancar
        {
            get { return "Remover"; }
        }

        /// <summary>
        /// The task reads whatever InstaladorBase.Sistemas last held, as published by ItemChanged.
        /// </summary>
        public void Avancar()
        {
            InstaladorBase.Tarefa.Executar();
        }
    }
}
