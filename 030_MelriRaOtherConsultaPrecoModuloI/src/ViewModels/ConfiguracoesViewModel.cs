/*
 * Settings screen view model that loads the stored ConfiguracaoConsultaPreco into bindable
 * properties and saves the edited values back. The covered settings are serial port options,
 * server IP, image folder, timings, color and a Windows startup task. A connection test creates an
 * actor and sends it the server IP. The test ends in one of two ways. A ConnectEmpresaResponse
 * fills the company list and stops the actor. A ConsultaPrecoSemConexaoServidor event shows its
 * message in a dialog. Saving stays disabled until a company with a key is selected, and only the
 * test response fills that list.
 */
using Akka.Actor;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Windows;
using MelriRa.Other.ConsultaPreco.Infraestrutura;
using MelriRa.Other.ConsultaPreco.Infraestrutura.Events;
using MelriRa.Other.ConsultaPreco.Main;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace MelriRa.Other.ConsultaPreco.Modulo.Iniciais.ViewModels
{
    /// <summary>
    /// Settings view model whose IpServidor is validated by the ValidarValor rule below.
    /// </summary>
    public class ConfiguracoesViewModel : ViewModelValidationBase
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IConfiguracaoService _configuracaoService;
        private readonly IClientActorSystem _clientActorSystem;
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;
        /// <summary>
        /// Actor for the current connection test; each test creates a new one, and the response
        /// handler ends it.
        /// </summary>
        private IActorRef _actor;
        /// <summary>
        /// Subscription to the no-connection event. It is kept so that either outcome of the test
        /// can end it.
        /// </summary>
        private IDisposable _testeConexaoSubscribe;
        /// <summary>
        /// Configuration loaded once in the constructor; the response handler uses its IdEmpresa to
        /// reselect the saved company.
        /// </summary>
        private readonly ConfiguracaoConsultaPreco _configuracaoConsultaPreco;

        public ConfiguracoesViewModel(IEventPublisher eventPublisher, IConfiguracaoService configuracaoService,
            IClientActorSystem clientActorSystem, IAgendadorDeTarefas agendadorDeTarefas)
        {
            _eventPublisher = eventPublisher;
            _configuracaoService = configuracaoService;
            _clientActorSystem = clientActorSystem;
            _agendadorDeTarefas = agendadorDeTarefas;
            Empresas = new Lista<KeyValuePair<string, string>>();

            // The handler can run off the UI thread, so list changes are marshalled through
            // ThreadPrincipal. Disposing the timeout subscription first means a late no-connection
            // event no longer opens a dialog.
            _eventPublisher.GetEvent<ConnectEmpresaResponse>(x =>
            {
                _testeConexaoSubscribe.Dispose();

                ThreadPrincipal.Executar(() =>
                {
                    Empresas.Limpar();
                    Empresas.Adicionar(x.Empresas);

                    // A blank saved IdEmpresa selects the first company; otherwise the company
                    // whose Key equals the saved id is selected.
                    if (string.IsNullOrWhiteSpace(_configuracaoConsultaPreco.IdEmpresa))
                        Empresas.PosicionarNoPrimeiro();
                    else Empresas.Posicionar(y => y.Key == _configuracaoConsultaPreco.IdEmpresa);

                    // The test actor is finished once the response has been handled.
                    _clientActorSystem.Finalizar(_actor);
                    RecuperarFoco();
                });
            });

            // The handler above only reads this field when a response arrives, after the
            // constructor has assigned it.
            _configuracaoConsultaPreco = _configuracaoService.ObterConfiguracao<ConfiguracaoConsultaPreco>();
            PreencherConfiguracoes(_configuracaoConsultaPreco);

            CaminhoImagensCommand = new DelegateCommand(AlterarCaminhoImagens);
            TestarConexaoCommand = new DelegateCommand(TestarConexao, PodeTestarConexao);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);


        }

        private void PreencherConfiguracoes(ConfiguracaoConsultaPreco configuracaoConsultaPreco)
        {
            // "Nenhuma" leads the list so that no port can be chosen. For example, with ports COM1
            // and COM3 present, the list is Nenhuma, COM1, COM3, and a saved "COM3" is selected.
            var portas = new List<string> { "Nenhuma" };
            portas.AddRange(SerialPort.GetPortNames().Select(t => t));

            Porta = new Lista<string>();
            Porta.Adicionar(portas);
            Porta.Posicionar(x => x.Equals(configuracaoConsultaPreco.Porta));

            BitsPorSegundo = configuracaoConsultaPreco.BitsPorSegundo;
            BitsDeDado = configuracaoConsultaPreco.BitsDeDado;
            TempoLimiteDeEspera = configuracaoConsultaPreco.TempoLimiteDeEspera;

            Paridade = new Lista<string>();
            // These strings are stored unchanged through ItemSelecionado in Gravar; the saved
            // value reselects the matching entry.
            Paridade.Adicionar(new List<string> { "None", "Odd", "Even", "Mark", "Space" });
            Paridade.Posicionar(x => x.Equals(configuracaoConsultaPreco.Paridade));

            BitsDeParada = new Lista<string>();
            BitsDeParada.Adicionar(new List<string> { "1", "2", "1.5" });
            BitsDeParada.Posicionar(x => x.Equals(configuracaoConsultaPreco.BitsDeParada));

            IpServidor = configuracaoConsultaPreco.IpServidor;
            CaminhoImagens = configuracaoConsultaPreco.CaminhoImagens;
            IntervaloImagemPromocional = configuracaoConsultaPreco.IntervaloImagemPromocional;
            TempoVisualizacaoProduto = configuracaoConsultaPreco.TempoVisualizacaoProduto;
            Cor = configuracaoConsultaPreco.Cor;
            // This flag is not read from the stored configuration; it reflects whether a scheduled
            // task with this name exists.
            IniciarComWindows = _agendadorDeTarefas.Existe("Terminal de consulta G6");
        }

        private void TestarConexao()
        {
            // The subscription is set up before the actor is created and told, so a no-connection
            // event raised during the request is not missed.
            _testeConexaoSubscribe = _eventPublisher.GetEvent<ConsultaPrecoSemConexaoServidor>(timeout =>
            {
                _testeConexaoSubscribe.Dispose();
                DialogoFactory.MostrarDialogoConfirma(timeout.Mensagem, false, System.Windows.HorizontalAlignment.Center);
            });

            TestarConexaoCommand = new DelegateCommand(TestarConexao, PodeTestarConexao);
            ExecutarTesteConexao();
        }

        private void ExecutarTesteConexao()
        {
            // Each test uses its own actor and sends ConnectRequest with the IP currently typed,
            // not the saved one.
            _actor = _clientActorSystem.Criar<ConsultaPrecoTestClientActor>();
            _actor.Tell(new ConnectRequest { Ip = IpServidor });
        }

        /// <summary>
        /// Validation calls the static ValidarValor below by name.
        /// </summary>
        [CustomValidation(typeof(ConfiguracoesViewModel), nameof(ValidarValor), ErrorMessage = "O endereço IP informado não é válido.")]
        public string IpServidor
        {
            get => GetProperty(() => IpServidor);
            set => SetProperty(() => IpServidor, value);
        }

        public static ValidationResult ValidarValor(object value, ValidationContext context)
        {
            var valor = value as string ?? string.Empty;

            if (valor == string.Empty || valor == "127.0.0.1")
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }

        public Lista<KeyValuePair<string, string>> Empresas
        {
            get => GetProperty(() => Empresas);
            set => SetProperty(() => Empresas, value);
        }

        public Lista<string> Porta
        {
            get => GetProperty(() => Porta);
            set => SetProperty(() => Porta, value);
        }

        public int BitsPorSegundo
        {
            get => GetProperty(() => BitsPorSegundo);
            set => SetProperty(() => BitsPorSegundo, value);
        }

        public int BitsDeDado
        {
            get => GetProperty(() => BitsDeDado);
            set => SetProperty(() => BitsDeDado, value);
        }

        public int TempoLimiteDeEspera
        {
            get => GetProperty(() => TempoLimiteDeEspera);
            set => SetProperty(() => TempoLimiteDeEspera, value);
        }

        public Lista<string> Paridade
        {
            get => GetProperty(() => Paridade);
            set => SetProperty(() => Paridade, value);
        }

        public Lista<string> BitsDeParada
        {
            get => GetProperty(() => BitsDeParada);
            set => SetProperty(() => BitsDeParada, value);
        }

        public string CaminhoImagens
        {
            get => GetProperty(() => CaminhoImagens);
            set => SetProperty(() => CaminhoImagens, value);
        }

        public int IntervaloImagemPromocional
        {
            get => GetProperty(() => IntervaloImagemPromocional);
            set => SetProperty(() => IntervaloImagemPromocional, value);
        }

        public int TempoVisualizacaoProduto
        {
            get => GetProperty(() => TempoVisualizacaoProduto);
            set => SetProperty(() => TempoVisualizacaoProduto, value);
        }

        public string Cor
        {
            get => GetProperty(() => Cor);
            set => SetProperty(() => Cor, value);
        }

        public bool IniciarComWindows
        {
            get => GetProperty(() => IniciarComWindows);
            set => SetProperty(() => IniciarComWindows, value);
        }

        /// <summary>
        /// Same rule as ValidarValor, and a whitespace-only IP also blocks the test.
        /// </summary>
        private bool PodeTestarConexao() =>
            !string.IsNullOrWhiteSpace(IpServidor) && IpServidor != "127.0.0.1";

        public ICommand TestarConexaoCommand { get; set; }

        /// <summary>
        /// Lets the user pick the image folder; the dialog opens at the current CaminhoImagens.
        /// </summary>
        private void AlterarCaminhoImagens()
        {
            var dialog = new FolderBrowserDialog
            {
                Description = "Diretório das imagens",
                SelectedPath = CaminhoImagens
            };

            dialog.ShowDialog();
            CaminhoImagens = dialog.SelectedPath;
        }

        /// <summary>
        /// Brings the startup task in line with the checkbox, adding or removing it by name, then
        /// saves a new configuration built from the current values.
        /// </summary>
        private void Gravar()
        {
            if (IniciarComWindows)
                _agendadorDeTarefas.Adicionar("Terminal de consulta G6", "ConsultaPrecoG6.exe", ConstantesDeNomes.DiretorioTerminalConsulta);
            else _agendadorDeTarefas.Remover("Terminal de consulta G6");

            _configuracaoService.Salvar(
                ConfiguracaoConsultaPreco.Criar()
                    .ComIpServidor(IpServidor)
                    .ComIdEmpresa(Empresas.ItemSelecionado.Key)
                    .ComPorta(Porta.ItemSelecionado)
                    .ComBitsPorSegundo(BitsPorSegundo)
                    .ComBitsDeDado(BitsDeDado)
                    .ComTempoLimiteDeEspera(TempoLimiteDeEspera)
                    .ComParidade(Paridade.ItemSelecionado)
                    .ComBitsDeParada(BitsDeParada.ItemSelecionado)
                    .ComCaminhoImagens(CaminhoImagens)
                    .ComIntervaloImagemPromocional(IntervaloImagemPromocional)
                    .ComTempoVisualizacaoProduto(TempoVisualizacaoProduto)
                    .ComCor(Cor));
        }

        /// <summary>
        /// Empresas starts empty in the constructor, so saving is possible only after a connection
        /// test has loaded companies and one with a key is selected.
        /// </summary>
        private bool PodeGravar()
        {
            return Empresas.ItemSelecionado.Key != null;
        }

        public ICommand CaminhoImagensCommand { get; set; }
        public ICommand GravarCommand { get; set; }
    }
}
