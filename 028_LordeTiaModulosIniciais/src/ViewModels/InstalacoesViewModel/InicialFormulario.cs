/*
 * Drives the installer wizard, starting with a single Passo1 tab. When Passo1ViewModel raises
 * EscolheuTarefa, it rebuilds the tab list and sets the shared InstaladorBase.Tarefa for install,
 * update or removal. The back and forward commands move AbaSelecionada, and forward first calls
 * the current tab's view model Avancar. ConcluiuTarefaEvent from the events service sets the
 * finished and working flags and, on success, appends a Concluir tab and moves to it.
 */
using System;
using System.Linq;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Formularios;
using LordeTia.Infraestrutura.Services;
using LordeTia.Infraestrutura.Services.Tarefas;
using LordeTia.Infraestrutura.ViewModels;
using LordeTia.Infraestrutura.ViewModels.Telas;
using LordeTia.Modulos.Iniciais.Enum;
using LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel.AbasAtualizarViewModels;
using DevExpress.Mvvm;
using LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel.AbasInstalarViewModels;
using LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel.AbasRemoverViewModels;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class InicialFormulario : FormularioBase
    {
        private readonly IEventosDeInstalacaoService _eventosDeInstalacaoService;
        private readonly IArquivoService _arquivoService;
        private readonly IRegistroWindowsService _registroWindowsService;
        /// <summary>
        /// Set only in OnConcluiuTarefaEvent: true after a report of false, false after a report of
        /// true; while true it disables both commands.
        /// </summary>
        private bool _trabalhando;

        public InicialFormulario(ICor cor, IEventosDeInstalacaoService eventosDeInstalacaoService, IArquivoService arquivoService,IRegistroWindowsService registroWindowsService) : base(cor)
        {
            _eventosDeInstalacaoService = eventosDeInstalacaoService;
            _arquivoService = arquivoService;
            _registroWindowsService = registroWindowsService;
            _eventosDeInstalacaoService.ConcluiuTarefaEvent += OnConcluiuTarefaEvent;
            var passo1ViewModel = new Passo1ViewModel(Cor, _eventosDeInstalacaoService, arquivoService,_registroWindowsService);
            PrimeiraAba = new Passo1AbaViewModel(passo1ViewModel);
            // PrimeiraAba is kept so EscolheuTarefa can put the same instance back at index 0
            // after clearing the list.
            _abas.Add(PrimeiraAba);
            TabItem = Abas.FirstOrDefault();
            passo1ViewModel.EscolheuTarefa += EscolheuTarefa;
            RegistrarComandos();
            DescricaoBotaoAvancar = Abas[AbaSelecionada].ViewModel.DescricaoBotaoAvancar;
        }

        private void OnConcluiuTarefaEvent(object sender, bool concluiu)
        {
            // Written on every report, so a false report leaves FinalizouTarefa false and back
            // navigation possible again once _trabalhando clears.
            FinalizouTarefa = concluiu;
            _trabalhando = !concluiu;
            if (concluiu)
            {
                _abas.Add(new ConcluirAbaViewModel(new ConcluirViewModel(Cor)));
                // On the update path the tabs are Passo1, Passo2 and Atualizacao; Avancar on index
                // 2 stays put, and success then appends Concluir at index 3 and moves there.
                ++AbaSelecionada;
                AtualizarAtivo();
            }
            // Both commands' enabled states read FinalizouTarefa and _trabalhando, which just
            // changed, so they must be re-queried.
            VoltarCommand.RaiseCanExecuteChanged();
            AvancarCommand.RaiseCanExecuteChanged();
        }

        public Passo1AbaViewModel PrimeiraAba { get; set; }

        private void EscolheuTarefa(object sender, OpcoesInstalador opcao)
        {
            // Choosing again discards the tabs from the earlier choice and builds fresh view
            // models. The tab counts that follow are five for Instalar, three for Atualizar and
            // two for Remover.
            _abas.Clear();
            _abas.Add(PrimeiraAba);
            switch (opcao)
            {
                case OpcoesInstalador.Instalar:
                    InstaladorBase.Tarefa = new Instalar(_eventosDeInstalacaoService,_registroWindowsService);
                    _abas.Add(new Passo2AbaViewModel(new Passo2ViewModel(Cor)));
                    _abas.Add(new Passo3AbaViewModel(new Passo3ViewModel(Cor, _eventosDeInstalacaoService,_arquivoService,_registroWindowsService)));
                    _abas.Add(new Passo4AbaViewModel(new Passo4ViewModel(Cor)));
                    _abas.Add(new InstalacaoAbaViewModel(new InstalacaoViewModel(Cor, _eventosDeInstalacaoService,_arquivoService,_registroWindowsService)));
                    break;
                case OpcoesInstalador.Atualizar:
                    InstaladorBase.Tarefa = new Atualizar(_eventosDeInstalacaoService,_registroWindowsService);
                    _abas.Add(new Passo2AbaViewModel(new Passo2ViewModel(Cor)));
                    _abas.Add(new AtualizacaoAbaViewModel(new AtualizacaoViewModel(Cor, _eventosDeInstalacaoService,_arquivoService,_registroWindowsService)));
                    break;
                case OpcoesInstalador.Remover:
                    InstaladorBase.Tarefa = new Desinstalar(_eventosDeInstalacaoService,_registroWindowsService);
                    _abas.Add(new RemocaoAbaViewModel(new RemocaoViewModel(Cor,_eventosDeInstalacaoService,_arquivoService,_registroWindowsService)));
                    break;
                default:
                    // Any other value throws after the list has already been reduced to the first
                    // tab.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void RegistrarComandos()
        {
            VoltarCommand = new DelegateCommand(Voltar, PodeVoltar, true);
            AvancarCommand = new DelegateCommand(Avancar, PodeAvancar, true);
        }

        private bool PodeVoltar()
        {
            // Back is allowed only past the first tab, before the task has finished, and not while
            // working.
            return AbaSelecionada > 0 && !FinalizouTarefa && !_trabalhando;
        }

        private void Voltar()
        {
            --AbaSelecionada;
            AtualizarAtivo();
        }

        private bool PodeAvancar()
        {
            // Reads Valido from TabItem, not from Abas[AbaSelecionada].
            return TabItem.Valido && !_trabalhando;
        }

        private void Avancar()
        {
            // The current tab's own step runs before moving; on the update tab this starts
            // InstaladorBase.Tarefa.
            Abas[AbaSelecionada].ViewModel.Avancar();
            // On the last tab the index stays put, leaving the move to OnConcluiuTarefaEvent once
            // a Concluir tab is appended.
            if (AbaSelecionada == Abas.Count - 1) return;
            ++AbaSelecionada;
            AtualizarAtivo();
        }

        private void AtualizarAtivo()
        {
            if (Abas == null || TabItem == null) return;
            // Every tab is cleared first, then Ativo is set on TabItem alone, and only when its
            // index equals AbaSelecionada.
            foreach (var t in Abas) t.Ativo = false;
            TabItem.Ativo = AbaSelecionada == Abas.IndexOf(TabItem);
        }

        public DelegateCommand VoltarCommand { get; set; }
        public DelegateCommand AvancarCommand { get; set; }
        /// <summary>
        /// Plain auto-property, so views bound to it get no change notification.
        /// </summary>
        public bool FinalizouTarefa { get; set; }
    }
}
