/*
 * Backs a title bar: it exposes commands for help, system information, minimizing, closing,
 * locking, changing password, switching user or company, and opening the messages,
 * password-manager and daily-routine views, plus bindable text and visibility properties. Nothing
 * is subscribed in the constructor; when a navigation parameter arrives it subscribes to session
 * and messaging events and pulls any session the authentication service already holds. Session
 * events refresh the system description and the visibility flags. Message events keep a badge
 * counter in step and may play a sound, publish a toast and print on a non-fiscal printer. Dispose
 * releases every subscription.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.Services;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reactive.Disposables;
using System.Threading;
using System.Windows;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Threading.Tasks;
using System.Windows.Input;
using Otus.Infraestrutura.Events;
using Prism.Modularity;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace Otus.Modulo.Menus.ViewModels
{
    /// <summary>
    /// Inherits GetProperty/SetProperty, ParametroInformado and Icone from NavigationBase; each
    /// bindable property below stores its value through those helpers.
    /// </summary>
    public class BarraTituloViewModel : NavigationBase
    {
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IEventPublisher _eventPublisher;
        private readonly DalroTorRapidoService _acessoRapidoService;
        private readonly IRegionManager _regionManager;
        private readonly IModuleManager _moduleManager;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Subscription handles start null; AssinarEventos treats null as "not yet subscribed", so
        /// repeated parameter events never subscribe twice.
        /// </summary>
        private IDisposable _sessaoAtualizadaEvent;
        /// <summary>
        /// Holds one CompositeDisposable covering all four messaging subscriptions, so a single
        /// Dispose releases them together.
        /// </summary>
        private IDisposable _mensagensEvent;
        /// <summary>
        /// Built from the root of the system directory's drive; with C:\Windows\System32 this gives
        /// C:\ZenriZo\SuiteG6\Sistema.
        /// </summary>
        public static string DiretorioAjuda => Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "ZenriZo", "SuiteG6", "Sistema");

        public BarraTituloViewModel(IAutenticacaoService autenticacaoService, IEventPublisher eventPublisher, DalroTorRapidoService acessoRapidoService, IRegionManager regionManager, IModuleManager moduleManager, IImpressoraNaoFiscalService impressoraNaoFiscalService) : base("")
        {
            _autenticacaoService = autenticacaoService;
            _eventPublisher = eventPublisher;
            _acessoRapidoService = acessoRapidoService;
            _regionManager = regionManager;
            _moduleManager = moduleManager;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;

            // Subscriptions are deferred to OnParametroInformado, which runs once navigation
            // supplies parameters.
            ParametroInformado += OnParametroInformado;
            // Shares PodeTrocarUsuario as its can-execute with the daily routines command, so both
            // are enabled only while the authentication service reports PodeAutenticar.
            AbrirInformacaoSistemaCommand = new DelegateCommand(AbrirInformacaoSistema, PodeTrocarUsuario);
            AbrirAjudaCommand = new DelegateCommand(AbrirAjuda);
            MinimizarCommand = new DelegateCommand(Minimizar);
            FecharCommand = new DelegateCommand(Fechar);

            BloquearCommand = new AsyncCommand(Bloquear, PodeBloquear);
            AlterarSenhaCommand = new AsyncCommand(AlterarSenha, PodeAlterarSenha);
            TrocarUsuarioCommand = new AsyncCommand(TrocarUsuario, PodeTrocarUsuario);
            // A lambda is needed because PodeTrocarEmpresa is a property, recalculated by
            // AlterouSessao whenever Sessao changes.
            TrocarEmpresaCommand = new AsyncCommand(TrocarEmpresa, () => PodeTrocarEmpresa);
            // Reuses the quick access service's own command instead of creating one here.
            AbrirAcessoRapidoCommand = acessoRapidoService.AbrirAcessoRapidoCommand;
            AbrirMensagensCommand = new DelegateCommand(AbrirMensagens, PodeAbrirMensagens);
            AbrirGerenciadorSenhasCommand = new DelegateCommand(AbrirGerenciadorSenhas, PodeAbrirGerenciadorSenhas);
            AbrirRotinasDiariasCommand = new DelegateCommand(AbrirRotinasDiarias, PodeTrocarUsuario);

            // Everything starts hidden with a zero count until a session or message event arrives.
            MostrarUsuario = Visibility.Collapsed;
            MostrarNotificacaoMensagens = Visibility.Collapsed;
            MostrarRotinasDiarias = Visibility.Collapsed;
            MostrarGerenciadorSenhas = Visibility.Collapsed;
            NumeroNotificacaoMensagens = 0;
        }

        private void AbrirInformacaoSistema()
        {
            // Toggles on each execution, so the same command opens and closes the information
            // panel.
            InformacaoSistemaAberta = !InformacaoSistemaAberta;
        }

        private void AbrirAjuda()
        {
            var arquivo = Path.Combine(DiretorioAjuda, "AjudaG6.chm");

            // When the .chm file is missing a dialog is shown and no process is started.
            if (!File.Exists(arquivo))
            {
                DialogoFactory.MostrarDialogoConfirma("Arquivo de ajuda não localizado.", false, HorizontalAlignment.Center);
                return;
            }

            var process = new Process() { StartInfo = { WindowStyle = ProcessWindowStyle.Maximized, FileName = arquivo } };
            process.Start();
            // Disposing releases only the Process object; the started help viewer keeps running.
            process.Dispose();
        }

        private void OnParametroInformado(object sender, NavigationParameters e)
        {
            // Subscribing comes first so later session events are caught; TestarSessao then picks
            // up a session that already existed before the subscription.
            AssinarEventos();
            TestarSessao();
        }

        private void AssinarEventos()
        {
            if (HelperObject.IsNull(_sessaoAtualizadaEvent))
            {
                _sessaoAtualizadaEvent = _eventPublisher.GetEvent<SessaoAtualizadaEvent>().Subscribe(@event =>
                {
                    // Sessao is assigned even when null, which lets AlterouSessao hide the user
                    // area; the early return below then leaves the previous description texts
                    // unchanged.
                    Sessao = @event.Sessao;
                    RecuperarFocoAsync();

                    if (HelperObject.IsNull(Sessao))
                    {
                        return;
                    }

                    // With modules ["A","B"] this yields "Módulos adicionais:", "+ A", "+ B" on
                    // separate lines; with none it is empty, and InformacaoSistema then ends with
                    // a trailing newline.
                    var modulosAdicionais = DadosSistema.EmpresaLogada.ModulosAdicionais.Any()
                        ? $"{$"Módulos adicionais: {Environment.NewLine}"}" + $"+ {String.Join(Environment.NewLine + "+ ", DadosSistema.EmpresaLogada.ModulosAdicionais)}"
                        : string.Empty;

                    DescricaoSistema = DadosSistema.Sistema?.Descricao;
                    DescricaoMei = DadosSistema.IsMEI ? "Microempreendedor Individual" : string.Empty;
                    InformacaoSistema = $"Versão: {DadosSistema.ObterVersaoSistema()}"
                                        + $"{Environment.NewLine}"
                                        + $"Release: {DadosSistema.ObterReleaseSistema()}"
                                        + $"{Environment.NewLine}"
                                        + $"{modulosAdicionais}";
                    // Daily routines are shown only for gerencial systems and the password manager
                    // only for restaurant or hotel systems.
                    MostrarRotinasDiarias = DadosSistema.IsGerencial ? Visibility.Visible : Visibility.Collapsed;
                    MostrarGerenciadorSenhas = DadosSistema.IsRestauranteOuHotel ? Visibility.Visible : Visibility.Collapsed;
                });
            }

            if (HelperObject.IsNull(_mensagensEvent))
            {
                _mensagensEvent = new CompositeDisposable
                {
                    _eventPublisher.GetEvent<ConnectUserResponse>().Subscribe((connectUserResponse) =>
                    {
                        // Polls every 100 ms, blocking the thread that delivers the event, for as
                        // long as ConfiguracaoDto stays null, because the counting below reads its
                        // scheduling type.
                        do
                        {
                            Thread.Sleep(100);
                        } while (!HelperObject.IsNotNull(DadosSistema.ConfiguracaoDto));
                        // Non-task messages are all counted; tasks are counted per user when
                        // TipoAgendamento is 1 and per logged company otherwise. Example: 3
                        // notifications plus 2 tasks for this user with type 1 gives a badge of 5.
                        var count = connectUserResponse.Mensagens.Count(x => x.TipoMensagemNotificacao != TipoMensagemNotificacao.Tarefa);
                        var countTarefaUsuario = DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == 1
                            ? connectUserResponse.Mensagens
                                .Count(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.Tarefa && x.IdUsuario == DadosSistema.IdUsuario)
                            : connectUserResponse.Mensagens
                                .Count(x => x.TipoMensagemNotificacao == TipoMensagemNotificacao.Tarefa && x.IdEmpresa == DadosSistema.EmpresaLogada.Id);
                        AlterarNumeroNotificacaoMensagens(countTarefaUsuario + count);
                    }),
                    _eventPublisher.GetEvent<MensagemResponse>().Subscribe((response) =>
                    {
                        // With scheduling type 2, any message from another company is ignored,
                        // whatever its kind.
                        if (DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == 2 && response.Mensagem.IdEmpresa != DadosSistema.EmpresaLogada.Id)
                        {
                            return;
                        }
                        // With scheduling type 1, a task addressed to another user is ignored;
                        // other message types still count.
                        if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.Tarefa && DadosSistema.ConfiguracaoDto.Geral.TipoAgendamento.Valor == 1 && response.Mensagem.IdUsuario != DadosSistema.IdUsuario)
                        {
                            return;
                        }

                        // The pre-increment writes the property on this thread before
                        // AlterarNumeroNotificacaoMensagens runs its permission check, then the
                        // same value is written again on the main thread.
                        AlterarNumeroNotificacaoMensagens(++NumeroNotificacaoMensagens);
                        MostrarNotificacaoToast(response);
                    }),
                    _eventPublisher.GetEvent<NotificacaoAtendidaResponse>().Subscribe((mensagemResponse) =>
                    {
                        // From 0 this becomes -1, shown as text "-1" while the badge stays hidden
                        // because only positive values make it visible.
                        AlterarNumeroNotificacaoMensagens(--NumeroNotificacaoMensagens);
                    }),
                    _eventPublisher.GetEvent<DisconnectUserRequest>().Subscribe((disconnectRequest) =>
                    {
                        // A disconnect always resets the badge to zero.
                        AlterarNumeroNotificacaoMensagens(0);
                    })
                };
            }
        }

        private bool PodeVisualizarNotificacao()
        {
            // Gates the badge updates, the toast and the messages command on the
            // Mensagem/Visualizar permission.
            return DadosSistema.VerificarPermissao<Mensagem, Visualizar>();
        }

        private void MostrarNotificacaoToast(MensagemResponse response)
        {
            if (!PodeVisualizarNotificacao())
            {
                return;
            }
            // These four notification kinds update the counter but produce no sound, toast or
            // printout.
            if (response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.Notificacao ||
            response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.AlertarCancelamento ||
            response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.CancelarConsumo ||
            response.Mensagem.TipoMensagemNotificacao == TipoMensagemNotificacao.DbfRegistroModificado)
            {
                return;
            }

            // Picks the sound option whose Codigo equals the configured value and converts its
            // Descricao into a SomNotificacao through its description text.
            AlertaSonoro.TocarSomNotificacao(
                DadosSistema.ConfiguracaoDto.Geral.SomAlertaNotificacao.Opcoes
                    .FirstOrDefault(x => x.Codigo.Equals(DadosSistema.ConfiguracaoDto.Geral.SomAlertaNotificacao.Valor))
                    .Descricao.RetornarValorPelaDescription<SomNotificacao>());

            // The toast carries a callback that opens the messages view when used.
            _eventPublisher.Publish(new NotificacaoToastEvent(response.Mensagem.Titulo, response.Mensagem.MensagemNotificacaoToast,
            () => AbrirMensagens()));

            // Printing comes after the toast and runs in the background, so a slow printer does
            // not delay the toast.
            ImprimirNotificacao(response);
        }

        private void ImprimirNotificacao(MensagemResponse mensagemResponse)
        {
            // Printing happens only when the self-service restaurant setting for mobile
            // notifications is enabled.
            if (!DadosSistema.ConfiguracaoDto.AutoatendimentoRestaurante.ImprimirNotificacoesAutoatendimentoMobile.Valor)
            {
                return;
            }

            // Runs on the thread pool; a failure is not rethrown to the caller but logged by the
            // continuation below.
            Task
                .Run(() =>
                {
                    // Line width is 42 characters, or 32 when the roll size is TamanhoBobina.Doze;
                    // the same choice is repeated for every separator and body line.
                    const int caracteresPorLinha = 42; // tamanho da bobina

                    // Ticket header: dashed rule, title, dashed rule, toast text, dashed rule.
                    var lista = new List<string>
                {
                    "".PadRight(DadosSistema.TamanhoBobina == TamanhoBobina.Doze? 32: caracteresPorLinha, '-'),
                    mensagemResponse.Mensagem.Titulo,
                    "".PadRight(DadosSistema.TamanhoBobina == TamanhoBobina.Doze? 32: caracteresPorLinha, '-'),
                    mensagemResponse.Mensagem.MensagemNotificacaoToast,
                    "".PadRight(DadosSistema.TamanhoBobina == TamanhoBobina.Doze? 32: caracteresPorLinha, '-')
                };

                    // The full message body is split on '\n'; lines that are empty once diacritics
                    // are removed are skipped, and each remaining line goes through CopiarTexto
                    // with the line width.
                    foreach (var t in mensagemResponse.Mensagem.Mensagem.Split('\n'))
                    {
                        if (!string.IsNullOrEmpty(t.RemoveDiacritics()))
                        {
                            lista.Add(t.CopiarTexto(DadosSistema.TamanhoBobina == TamanhoBobina.Doze? 32: caracteresPorLinha));
                        }
                    }

                    lista.Add("".PadRight(DadosSistema.TamanhoBobina == TamanhoBobina.Doze? 32: caracteresPorLinha, '-'));
                    // Footer stamps the message time as day/month/year and 24-hour hours:minutes,
                    // between two dashed rules.
                    lista.Add(string.Format("{0:dd/MM/yyyy HH:mm}", mensagemResponse.Mensagem.DataHora));
                    lista.Add("".PadRight(DadosSistema.TamanhoBobina == TamanhoBobina.Doze? 32: caracteresPorLinha, '-'));

                    _impressoraNaoFiscalService.Imprimir(lista);

                })
                .ContinueWith(task =>
                {
                    // Only the aggregate exception's message and the exception itself are logged;
                    // nothing is retried.
                    if (task.IsFaulted)
                        LoggerFactory.CreateLog().LogError(task.Exception.Message, task.Exception);
                });
        }

        /// <summary>
        /// Central setter for the badge: returns without change when the user lacks the view
        /// permission or there is no current Application, otherwise updates on the main thread
        /// through ThreadPrincipal.
        /// </summary>
        private void AlterarNumeroNotificacaoMensagens(int numero)
        {
            if (!PodeVisualizarNotificacao())
            {
                return;
            }
            if (Application.Current == null)
            {
                return;
            }

            ThreadPrincipal.Executar(() =>
            {
                NumeroNotificacaoMensagens = numero;
                // Example: 150 shows "99+" and makes the badge visible; 0 shows "0" and hides it.
                TextoNotificacaoMensagens = numero > 99 ? "99+" : numero.ToString();
                MostrarNotificacaoMensagens = numero > 0 ? Visibility.Visible : Visibility.Collapsed;
            });
        }

        private void TestarSessao()
        {
            // Only fills an empty Sessao; a session already received through the event is never
            // overwritten here.
            if (HelperObject.IsNull(Sessao) && !HelperObject.IsNull(_autenticacaoService.Instancia.Sessao))
            {
                Sessao = _autenticacaoService.Instancia.Sessao;
            }
        }

        public bool InformacaoSistemaAberta
        {
            get => GetProperty(() => InformacaoSistemaAberta);
            set => SetProperty(() => InformacaoSistemaAberta, value);
        }

        public string InformacaoSistema
        {
            get => GetProperty(() => InformacaoSistema);
            set => SetProperty(() => InformacaoSistema, value);
        }

        public string DescricaoSistema
        {
            get => GetProperty(() => DescricaoSistema);
            set => SetProperty(() => DescricaoSistema, value);
        }

        public string DescricaoMei
        {
            get => GetProperty(() => DescricaoMei);
            set => SetProperty(() => DescricaoMei, value);
        }

        public bool PodeTrocarEmpresa
        {
            get => GetProperty(() => PodeTrocarEmpresa);
            set => SetProperty(() => PodeTrocarEmpresa, value);
        }

        public bool SinalParaMinimizarSistema
        {
            get => GetProperty(() => SinalParaMinimizarSistema);
            set => SetProperty(() => SinalParaMinimizarSistema, value);
        }

        public ISessao Sessao
        {
            get => GetProperty(() => Sessao);
            // Every change of Sessao runs AlterouSessao, which recalculates the user visibility
            // and the company-switch flag.
            set => SetProperty(() => Sessao, value, AlterouSessao);
        }

        private void AlterouSessao()
        {
            MostrarUsuario = Sessao != null ? Visibility.Visible : Visibility.Collapsed;
            // True only with more than one profile; with a null session the lifted comparison
            // gives false. Example: 2 profiles enables company switching.
            PodeTrocarEmpresa = Sessao?.Perfis.Numero > 1;
        }

        public Visibility MostrarUsuario
        {
            get => GetProperty(() => MostrarUsuario);
            // Each change of this visibility assigns a new Usuario icon to the base class's Icone.
            set => SetProperty(() => MostrarUsuario, value, () =>
            {
                base.Icone = new Usuario();
            });
        }

        public Visibility MostrarNotificacaoMensagens
        {
            get => GetProperty(() => MostrarNotificacaoMensagens);
            set => SetProperty(() => MostrarNotificacaoMensagens, value);
        }

        public Visibility MostrarRotinasDiarias
        {
            get => GetProperty(() => MostrarRotinasDiarias);
            set => SetProperty(() => MostrarRotinasDiarias, value);
        }

        public int NumeroNotificacaoMensagens
        {
            get => GetProperty(() => NumeroNotificacaoMensagens);
            set => SetProperty(() => NumeroNotificacaoMensagens, value);
        }

        public string TextoNotificacaoMensagens
        {
            get => GetProperty(() => TextoNotificacaoMensagens);
            set => SetProperty(() => TextoNotificacaoMensagens, value);
        }

        public Visibility MostrarGerenciadorSenhas
        {
            get => GetProperty(() => MostrarGerenciadorSenhas);
            set => SetProperty(() => MostrarGerenciadorSenhas, value);
        }

        public ICommand FecharCommand { get; set; }
        public ICommand AbrirAjudaCommand { get; set; }
        public ICommand AbrirInformacaoSistemaCommand { get; set; }
        public ICommand MinimizarCommand { get; set; }
        public IDelegateCommand BloquearCommand { get; set; }
        public IDelegateCommand AlterarSenhaCommand { get; set; }
        public IDelegateCommand TrocarUsuarioCommand { get; set; }
        public IDelegateCommand TrocarEmpresaCommand { get; set; }
        public ICommand AbrirAcessoRapidoCommand { get; set; }
        public ICommand AbrirMensagensCommand { get; set; }
        public ICommand AbrirGerenciadorSenhasCommand { get; set; }
        public ICommand AbrirRotinasDiariasCommand { get; set; }

        private async Task Bloquear()
        {
            // Each authentication action first marks the quick access service as blocked and then
            // awaits the corresponding authentication service operation.
            _acessoRapidoService.SistemaBloqueado = true;
            await _autenticacaoService.Instancia.Bloquear();
        }

        private bool PodeBloquear() => _autenticacaoService.Instancia.PodeBloquear;

        private async Task AlterarSenha()
        {
            _acessoRapidoService.SistemaBloqueado = true;
            await _autenticacaoService.Instancia.AlterarSenha();
        }

        private bool PodeAlterarSenha() => _autenticacaoService.Instancia.PodeAlterarSenha;

        private async Task TrocarUsuario()
        {
            _acessoRapidoService.SistemaBloqueado = true;
            await _autenticacaoService.Instancia.ExecutarLogOut();
        }

        private bool PodeTrocarUsuario() => _autenticacaoService.Instancia.PodeAutenticar;

        private async Task TrocarEmpresa()
        {
            _acessoRapidoService.SistemaBloqueado = true;
            await _autenticacaoService.Instancia.TrocarEmpresa();
        }

        private void Fechar()
        {
            // Closing the main window is the only exit path this command takes.
            Application.Current.MainWindow.Close();
        }

        private void Minimizar()
        {
            // Setting false before true guarantees a change notification every time, even when the
            // flag was already true from an earlier minimize.
            SinalParaMinimizarSistema = false;
            SinalParaMinimizarSistema = true;
        }

        private void AbrirRotinasDiarias()
        {
            // Unlike the other view commands, the permission is checked on execution and a denied
            // dialog is shown.
            if (!DadosSistema.VerificarPermissao<GerenciamentoRotinaDiaria, Visualizar>())
            {
                DialogoFactory.MostrarDialogoConfirma("Acesso negado!", false, HorizontalAlignment.Center);
                return;
            }

            // The module must be loaded before its view is looked up among the quick access items;
            // if no item with that view name exists, nothing is navigated.
            _moduleManager.LoadModule("GerenciamentoRotinaDiariaModulo");
            var itemAcessoRapido = (_acessoRapidoService.To<AcessoRapidoService>().Itens)
                .FirstOrDefault(x => x.NomeView.Equals("GerenciamentoRotinasDiariaView"));

            if (HelperObject.IsNull(itemAcessoRapido))
                return;

            // Navigates the work region to the item's view, passing the parameters stored on the
            // quick access item.
            _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(itemAcessoRapido.NomeView,
                itemAcessoRapido.Parameters);
        }

        private void AbrirMensagens()
        {
            // Same load, lookup and navigate sequence as the daily routines command, for the
            // messages view; its can-execute carries the permission check.
            _moduleManager.LoadModule("MensagemModulo");
            var itemAcessoRapido = (_acessoRapidoService.To<AcessoRapidoService>().Itens)
                .FirstOrDefault(x => x.NomeView.Equals("MensagensView"));

            if (HelperObject.IsNull(itemAcessoRapido))
                return;

            _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(itemAcessoRapido.NomeView,
                itemAcessoRapido.Parameters);
        }

        private bool PodeAbrirMensagens() => PodeVisualizarNotificacao();

        private void AbrirGerenciadorSenhas()
        {
            // Same sequence for the password manager view, guarded by PodeAbrirGerenciadorSenhas.
            _moduleManager.LoadModule("GerenciadorSenhaModulo");
            var itemAcessoRapido = (_acessoRapidoService.To<AcessoRapidoService>().Itens).FirstOrDefault(x => x.NomeView.Equals("GerenciadorSenhasView"));

            if (HelperObject.IsNull(itemAcessoRapido))
                return;

            _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(itemAcessoRapido.NomeView,
                itemAcessoRapido.Parameters);
        }

        private bool PodeAbrirGerenciadorSenhas() => DadosSistema.VerificarPermissao<GerenciadorSenha, Visualizar>();

        public override void Dispose()
        {
            // Detaches the parameter handler and releases both subscription groups before the base
            // class disposes itself; the null-conditional calls cover the case where no parameter
            // ever arrived.
            ParametroInformado -= OnParametroInformado;
            _sessaoAtualizadaEvent?.Dispose();
            _mensagensEvent?.Dispose();
            base.Dispose();
        }
    }
}
