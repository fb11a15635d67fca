/*
 * Edits the server IP, the company and the start-with-Windows option, and requires a connection
 * test before the settings count as valid. A test creates a client actor and sends it the IP. A
 * response event fills the company list and sets Ativo; a no-connection event clears Ativo and
 * shows a dialog. Either outcome finalizes the actor and re-enables the test command. Atualizar
 * adds or removes the startup task and builds a new configuration from the edited values.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    using Akka.Actor;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using MelriRa.Infrastructure.Crosscutting.Windows;
    using MelriRa.Other.MicroTerminalService.Infraestrutura;
    using MelriRa.Other.MicroTerminalService.Infraestrutura.Events;
    using MelriRa.Other.MicroTerminalService.Main;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Windows;

    public class ConfiguracaoServidorViewModel : ViewModelValidationBase, IViewModelBase
    {
        /// <summary>
        /// Replaced whenever a ConfiguracaoMicroTerminal event is published, so
        /// ProjectedAsViewModel and the company positioning read the latest published settings.
        /// </summary>
        private ConfiguracaoMicroTerminal _configuracaoMicroTerminal;

        private readonly IEventPublisher _eventPublisher;
        private readonly IClientActorSystem _clientActorSystem;
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;

        /// <summary>
        /// Subscription to the no-connection event for the test in progress; each outcome handler
        /// disposes it so that later events do not reach a finished test.
        /// </summary>
        private IDisposable _testeConexaoSubscribe;
        /// <summary>
        /// Non-null while a test runs, which lets PodeTestarConexao block a second concurrent test.
        /// </summary>
        private IActorRef _actor;

        public ConfiguracaoServidorViewModel(ConfiguracaoMicroTerminal configuracaoMicroTerminal, IEventPublisher eventPublisher, IClientActorSystem clientActorSystem, IAgendadorDeTarefas agendadorDeTarefas)
        {
            _configuracaoMicroTerminal = configuracaoMicroTerminal;
            _eventPublisher = eventPublisher;
            _clientActorSystem = clientActorSystem;
            _agendadorDeTarefas = agendadorDeTarefas;

            Empresas = new Lista<KeyValuePair<string, string>>();

            // Subscribed for the view model's lifetime. The handler first ends the pending test's
            // timeout subscription, then updates the bound state on the main thread.
            _eventPublisher.GetEvent<ConnectMicroTerminalResponse>(x =>
            {
                _testeConexaoSubscribe.Dispose();
                ThreadPrincipal.Executar(() =>
                {
                    Ativo = true;
                    Empresas.Limpar();
                    Empresas.Adicionar(((ConnectEmpresaResponse)x).Empresas);
                    if (string.IsNullOrWhiteSpace(_configuracaoMicroTerminal.IdEmpresa))
                    {
                        // With no saved company, the first entry is selected; otherwise the entry
                        // whose key equals the saved IdEmpresa is selected.
                        Empresas.PosicionarNoPrimeiro();
                    }
                    else
                    {
                        Empresas.Posicionar(y => y.Key == _configuracaoMicroTerminal.IdEmpresa);
                    }
                    TerminarTesteConexao();
                    RecuperarFocoAsync();
                });
            });

            _eventPublisher.GetEvent<ConfiguracaoMicroTerminal>(x =>
            {
                _configuracaoMicroTerminal = x;
            });

            TestarConexaoCommand = new DelegateCommand(TestarConexao, PodeTestarConexao);
        }

        private void TestarConexao()
        {
            // Subscribed before the request is sent, so a no-connection event raised right after
            // Tell is not missed.
            _testeConexaoSubscribe = _eventPublisher.GetEvent<MicroTerminalSemConexaoServidor>(timeout =>
            {
                _testeConexaoSubscribe.Dispose();
                Ativo = false;
                TerminarTesteConexao();
                DialogoFactory.MostrarDialogoConfirma(timeout.Mensagem, false, HorizontalAlignment.Center);
            });
            ExecutarTesteConexao();
        }

        private void ExecutarTesteConexao()
        {
            _actor = _clientActorSystem.Criar<MicroTerminalTestClientActor>(null);
            _actor.Tell(new ConnectMicroTerminalRequest(Ip));
        }

        private void TerminarTesteConexao()
        {
            _clientActorSystem.Finalizar(_actor);
            _actor = null;
            // Clearing _actor changes the PodeTestarConexao result, so the command must be told to
            // query it again.
            TestarConexaoCommand.RaiseCanExecuteChanged();
        }

        private bool PodeTestarConexao()
        {
            return !string.IsNullOrWhiteSpace(Ip) && _actor == null && Ip != "127.0.0.1";
        }

        public bool IniciarComWindows
        {
            get { return GetProperty(() => IniciarComWindows); }
            set { SetProperty(() => IniciarComWindows, value); }
        }

        [CustomValidation(typeof(ConfiguracaoServidorViewModel), nameof(ValidarValor), ErrorMessage = "O endereço IP informado não é válido.")]
        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        public static ValidationResult ValidarValor(object value, ValidationContext context)
        {
            // Null or non-string values become empty and fail. Any other non-empty string except
            // the loopback value passes, so the address format itself is not parsed.
            var ip = value as string ?? string.Empty;
            if (ip != string.Empty && ip != "127.0.0.1")
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(string.Empty);
        }

        public Lista<KeyValuePair<string, string>> Empresas
        {
            get { return GetProperty(() => Empresas); }
            set { SetProperty(() => Empresas, value); }
        }

        public void ProjectedAsViewModel()
        {
            Ip = _configuracaoMicroTerminal.IpServidor;
            // Reflects whether the scheduled task with this name exists; Atualizar adds or removes
            // a task under the same name.
            IniciarComWindows = _agendadorDeTarefas.Existe("Microterminal G6");
            RaisePropertyChanged(() => IniciarComWindows);
        }

        public void ProjectedAsListaViewModel()
        {
        }

        /// <summary>
        /// A range from true to true accepts only true, so this property stays invalid until a
        /// connection test succeeds.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "Configuração inválida")]
        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        public ConfiguracaoMicroTerminal Atualizar()
        {
            // The scheduled task is changed as soon as Atualizar is called, before the returned
            // configuration is saved.
            if (IniciarComWindows)
            {
                _agendadorDeTarefas.Adicionar("Microterminal G6", "MicroTerminalG6.exe", ConstantesDeNomes.DiretorioMicroTerminal);
            }
            else
            {
                _agendadorDeTarefas.Remover("Microterminal G6");
            }
            // The company key comes from the list item that the connection response handler
            // selected.
            return ConfiguracaoMicroTerminal.Criar()
                .ComIpServidor(Ip)
                .ComIdEmpresa(Empresas.ItemSelecionado.Key);
        }

        public DelegateCommand TestarConexaoCommand { get; set; }
    }
}
