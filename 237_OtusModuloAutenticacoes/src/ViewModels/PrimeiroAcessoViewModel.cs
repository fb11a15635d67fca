/*
 * Handles the first-access step. When navigation parameters arrive, it subscribes to session
 * updates and asks the session service to pre-authenticate with the passed token. Each session
 * delivered by SessaoAtualizadaPrimeiroAcessoEvent goes through ProcessarEmitentes, which either
 * closes the view, shows the company list, or calls Gravar. Gravar saves the chosen company when
 * no local company is stored yet. Then it either authenticates and closes, or navigates to
 * AutenticacaoView and disposes itself.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Session;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public class PrimeiroAcessoViewModel : NavigationBase
    {
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        private readonly IEventPublisher _eventPublisher;
        private readonly IWService _service;

        private IDisposable _sessaoAtualizadaEvent;
        /// <summary>
        /// The configuration is read once in the constructor, and Gravar changes and saves this
        /// same instance, so later IdEmpresaLocal checks see the value it set.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoClient _configuracao;

        public PrimeiroAcessoViewModel(IAutenticacaoService autenticacaoService, IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher, IWService service) : base("")
        {
            _autenticacaoService = autenticacaoService;
            _configuracaoClientService = configuracaoClientService;
            _eventPublisher = eventPublisher;
            _service = service;
            _configuracao = configuracaoClientService.ObterConfiguracao();

            ParametroInformado += OnParametroInformado;
            AutenticarCommand = new DelegateCommand(Gravar, PodeAutenticar, true);
            MostrarView = Visibility.Collapsed;
        }
        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The subscription is in place before PreAutenticar runs, so a session update
            // published during that call reaches the Sessao setter.
            AssinarEventos();
            // The as cast gives null when the "Token" value is not a Token.
            PreAutenticar(navigationParameters["Token"] as Token);
        }

        private void PreAutenticar(Token token)
        {
            try
            {
                _autenticacaoService.Instancia.PreAutenticar(token);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
                // If pre-authentication fails, the error dialog is shown first and then the view
                // closes.
                FecharView();
            }
        }

        private void AssinarEventos()
        {
            // The null check stops repeated parameter deliveries from subscribing a second time.
            if (HelperObject.IsNull(_sessaoAtualizadaEvent))
                _sessaoAtualizadaEvent = _eventPublisher.GetEvent<SessaoAtualizadaPrimeiroAcessoEvent>().
                    Subscribe(@event => { Sessao = @event.Sessao; });
        }

        private void ProcessarEmitentes()
        {
            // OnlineMsg is called only when PodeAutenticar is true. When either check fails, the
            // session is cleared and the view closed only if no Ecf is configured; with an Ecf
            // set, execution continues to the profile checks below.
            if (!PodeAutenticar() || !_service.OnlineMsg(false))
            {
                if (_configuracao.Ecf == null)
                {
                    // Limpando sessao para nova tentativa de autenticacao.
                    _autenticacaoService.Instancia.LimparSessao();
                    FecharView();
                    return;
                }
            }
            //se só tem uma autentica ela
            if (Sessao.Perfis.Numero == 1)
            {
                // With one profile, Gravar runs directly. With more profiles, the list is shown
                // only when no local company is saved. For example, three profiles and an empty
                // IdEmpresaLocal make the view visible, while three profiles with a saved Id go
                // straight to Gravar.
                Gravar();
            }
            else
                if (string.IsNullOrWhiteSpace(_configuracao.IdEmpresaLocal))
                MostrarView = Visibility.Visible;
            else
                Gravar();
        }

        private bool PodeAutenticar()
        {
            return !HelperObject.IsNull(Sessao) &&
                   !HelperObject.IsNull(Sessao.Perfis) &&
                   Sessao.Perfis.Valido;
        }

        private void Gravar()
        {
            try
            {
                // The selected company is written and saved only when no local company exists yet.
                // With more than one profile, that choice is then authenticated right away, and
                // Autenticar closes the view, skipping the navigation below.
                if (string.IsNullOrWhiteSpace(_configuracao.IdEmpresaLocal))
                {
                    _configuracao.SetarIdEmpresaLocal(Sessao.Perfis.ItemSelecionado.Empresa.Id);
                    _configuracaoClientService.Salvar(_configuracao);
                    if (Sessao.Perfis.Numero > 1)
                    {
                        Autenticar();
                        return;
                    }
                }

                // The selection is reset to the first profile before navigating to
                // AutenticacaoView with empty parameters. Dispose then unhooks this instance, so
                // later session events no longer reach it.
                Sessao.Perfis.PosicionarNoPrimeiro();
                Navegar("AutenticacaoView", result => { }, new NavigationParameters());
                Dispose();
            }
            catch (Exception ex) { DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center); }
        }

        private void Autenticar()
        {
            try
            {
                // The finally block closes the view whether authentication succeeds or fails.
                _autenticacaoService.Instancia.Autenticar(Sessao.Perfis.ItemSelecionado.Empresa);
            }
            catch (Exception ex) { DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center); }
            finally { FecharView(); }
        }

        public ISessao Sessao
        {
            get { return GetProperty(() => Sessao); }
            // A session assigned from the subscribed event reaches ProcessarEmitentes through this
            // change callback.
            set { SetProperty(() => Sessao, value, ProcessarEmitentes); }
        }
        public ICommand AutenticarCommand { get; set; }
        public Visibility MostrarView
        {
            get { return GetProperty(() => MostrarView); }
            set { SetProperty(() => MostrarView, value); }
        }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            // The null-conditional call is needed because the subscription exists only if
            // parameters were ever delivered.
            _sessaoAtualizadaEvent?.Dispose();
            base.Dispose();
        }
    }
}
