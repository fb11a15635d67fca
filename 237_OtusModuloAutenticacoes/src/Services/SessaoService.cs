/*
 * Manages the desktop client's login session: it restores a saved token, validates credentials
 * against local user data and the remote service, and keeps one ISessao alive until logoff or
 * logout. Startup runs Inicializar, which calls PreAutenticar and then Autenticar with the
 * selected company. Bloquear, AlterarSenha, ExecutarLogOut and TrocarEmpresa all start with
 * ExecutarLogOff, which deletes the token file and clears the remote token. Of these, only
 * ExecutarLogOut and TrocarEmpresa drop the session. Permission checks either pass directly
 * through the session or open a dialog where another user authorizes by password, hashed user code
 * or fingerprint.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Directories;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Session;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Exceptions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Modulo.Autenticacoes.Projections;
using Otus.Modulo.Autenticacoes.Views;
using Prism.Regions;

namespace Otus.Modulo.Autenticacoes.Services
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class SessaoService : ISessaoService
    {
        private readonly IUnityContainer _container;
        private readonly IWService _service;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Its SistemaBloqueado flag is reset to false after each successful Autenticar or
        /// Desbloquear.
        /// </summary>
        private readonly DalroTorRapidoService _acessoRapidoService;
        private readonly IImpressaoDigitalService _impressaoDigitalService;
        /// <summary>
        /// Protected so derived services can publish on the same publisher that this class
        /// subscribes to.
        /// </summary>
        protected readonly IEventPublisher EventPublisher;
        /// <summary>
        /// Created in the constructor from the token file factory and holds the token that
        /// Inicializar reads and ExecutarLogOff deletes.
        /// </summary>
        private readonly IXmlFile _xmlTokenFile;
        /// <summary>
        /// Holds the credentials captured by TrocarEmpresa before the session is cleared. The next
        /// PreAutenticar that receives a null token uses this value once and then sets it back to
        /// null.
        /// </summary>
        private Token _tokenTrocaEmpresa;

        public SessaoService(IUnityContainer container, IWService service,
            IUsuarioRepositoryRead usuarioRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            DalroTorRapidoService acessoRapidoService, IImpressaoDigitalService impressaoDigitalService)
        {
            _container = container;
            _service = service;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _acessoRapidoService = acessoRapidoService;
            _impressaoDigitalService = impressaoDigitalService;
            EventPublisher = container.Resolve<IEventPublisher>();
            // Applies a pushed Configuracao directly to the current session and does nothing while
            // no session exists.
            EventPublisher.GetEvent<Otus.Infraestrutura.Models.Sessoes.Configuracao>().Subscribe(x => { Sessao?.AtualizarConfiguracao(x); });
            // The ConfiguracaoDto payload itself is not used. The event only triggers a reload of
            // the stored configuration for the company selected in the current session.
            EventPublisher.GetEvent<MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto>().Subscribe(x =>
            {
                if (HelperObject.IsNull(Sessao)) { return; }

                var configuracao = configuracaoRepositoryRead.Get(Sessao.Perfis.ItemSelecionado.Empresa.Id);
                if (HelperObject.IsNull(configuracao)) { return; }

                Sessao.AtualizarConfiguracao(ConfiguracaoProjection.Morfar(configuracao));
            });

            // Sets the global current factory before Create, because Create builds its file from
            // whichever factory is current at that moment.
            XmlFileFactory.SetCurrent(new XmlTokenFileFactory());
            _xmlTokenFile = XmlFileFactory.Create();
        }

        public ISessao Sessao { get; private set; }


        public bool Inicializar()
        {
            try
            {
                // A missing file or a token whose TimeOut is set leaves token null, so
                // PreAutenticar can fall back to a pending company-change token.
                var token = _xmlTokenFile.Read<Token>();

                if (token != null && token.TimeOut) { token = null; }

                PreAutenticar(token);
                // Authenticates directly with the first selected company, without showing a
                // company choice. Any exception from this step or from PreAutenticar ends in the
                // catch below.
                Autenticar(Sessao.Perfis.ItemSelecionado.Empresa);

                return true;
            }
            catch (Exception)
            {
                // Startup failure is not rethrown. It sends every registered pre-authentication
                // navigator to the login flow and reports false.
                NavegarPreAutenticacao();

                return false;
            }
        }

        /// <summary>
        /// The order matters. The credentials are checked against any existing session first, then
        /// the server is started and its release compared, and only then is the new session built
        /// and swapped in. Any throw before SetarSessao leaves the previous session untouched.
        /// </summary>
        public void PreAutenticar(Token token)
        {
            if (HelperObject.IsNull(token) && HelperObject.IsNotNull(_tokenTrocaEmpresa))
            {
                token = _tokenTrocaEmpresa;
                _tokenTrocaEmpresa = null;
            }

            PreValidarNomeUsuarioESenha(token?.NomeUsuario, token?.Senha);
            var releaseServidor = InicializarServidor(token);
            CompararReleaseSistema(releaseServidor);
            var novaSessao = CriarSessao(token);
            // Covers a null session and a session that reports itself invalid with one generic
            // error.
            if (novaSessao == null || !novaSessao.Valida) { throw new Exception("Credenciais inválidas"); }
            SetarSessao(novaSessao);
            EventPublisher.Publish(new SessaoAtualizadaPrimeiroAcessoEvent(Sessao));
        }

        private void PreValidarNomeUsuarioESenha(string nomeUsuario, string senha)
        {
            // With no current session there is nothing to compare against, so any user may log in.
            // With a session, only the same user with the same password passes, which is what
            // Desbloquear relies on.
            if (HelperObject.IsNull(Sessao)) { return; }
            if (!Sessao.NomeUsuarioValido(nomeUsuario) || !Sessao.SenhaValida(senha))
            {
                throw new CredenciaisInvalidasException("Os dados informados não correspondem a sessão anterior.");
            }
        }

        private ISessao CriarSessao(Token token)
        {
            // Loads all active users and picks the first whose access names match the token name
            // ignoring case. For example, token name "joao" matches an access "JOAO". Duplicate
            // access names across users resolve to whichever comes first.
            var usuarioBase = _usuarioRepositoryRead
                .Find(EntitySpecification<UsuarioBase>.Ativo())
                    .ToList()
                        .FirstOrDefault(x => x.Acessos
                            .Any(y => string.Equals(y.ToLowerInvariant(), token.NomeUsuario.ToLowerInvariant(),
                                StringComparison.Ordinal)));

            if (HelperObject.IsNull(usuarioBase)) { throw new UsuarioNaoEncontradoException(); }

            // Support users skip the password test entirely. Every other user type must pass
            // TestarSenha.
            if (HelperObject.IsNot<UsuarioSuporte>(usuarioBase) && !usuarioBase.TestarSenha(token.Senha))
            {
                throw new CredenciaisInvalidasException("Credenciais inválidas!");
            }

            var perfisEmpresaProjection = PerfilEmpresaProjection.MorfarCollection(usuarioBase.PerfisAtivos);

            // The type flags are stored on the session, and PodeAlterarSenha and
            // ExigeAutorizacaoTerceiro read them later.
            return new Sessao(usuarioBase.Id.ToStringOrEmpty(), usuarioBase.UsuarioNaoPrecisaAbrirTurno,
                usuarioBase.Nome, token.NomeUsuario, token.Senha,
                perfisEmpresaProjection, usuarioBase.ModulosPinados, usuarioBase.PinAtualizado, token.IdEmpresa,
                usuarioBase.LimiteDesconto, usuarioBase is UsuarioSuporte, usuarioBase is UsuarioRevenda, usuarioBase is UsuarioPedirMenu);
        }

        private string InicializarServidor(Token token)
        {
            try
            {
                // Configures the shared service with the token's credentials and company and
                // restarts it. The returned string is the server release.
                return _service.Criar()
                    .SetarNomeUsuario(token.NomeUsuario)
                    .SetarSenha(token.Senha)
                    .SetarIdEmpresa(token.IdEmpresa)
                    .SetarToken(token.Id)
                    .Reiniciar();
            }
            catch (Exception)
            {
                // A failed server restart yields an empty release, which makes
                // CompararReleaseSistema skip the version check, so login continues with local
                // data.
                return string.Empty;
            }
        }

        private void CompararReleaseSistema(string releaseServidor)
        {
            if (string.IsNullOrWhiteSpace(releaseServidor)) { return; }
            var releaseSistema = DadosSistema.ObterReleaseSistema();
            // An exact string comparison, so any difference in the release text blocks the login.
            if (!releaseSistema.Equals(releaseServidor))
            {
                throw new Exception($"Release do sistema '{releaseSistema}' difere da release do servidor '{releaseServidor}'. Verifique!");
            }
        }

        private void SetarSessao(ISessao sessao)
        {
            // The previous session is disposed before replacement. Passing null clears the
            // session, which is how LimparSessao drops it.
            if (!HelperObject.IsNull(Sessao)) { Sessao.Dispose(); }
            Sessao = sessao;
        }

        private void NavegarPreAutenticacao()
        {
            foreach (var navegacaoService in _container.ResolveAll<INavegacaoPreAutenticacaoService>())
            {
                navegacaoService.PreAutenticar();
            }
        }

        public void Autenticar(Pessoa empresa)
        {
            try
            {
                // The company id and configuration are applied before SetarEmpresa and the session
                // event, so event handlers see the loaded configuration.
                ProcessarAutenticacao(empresa);

                Sessao.SetarEmpresa(empresa);
                EventPublisher.Publish(new SessaoAtualizadaEvent(Sessao));
                // The menu navigator runs before the initial navigator. Both are resolved by these
                // registration names.
                _container.Resolve<INavegacaoInicialService>("MenuNavegacaoService").Navegar();
                _container.Resolve<INavegacaoInicialService>("InicialNavegacaoService").Navegar();
                _acessoRapidoService.SistemaBloqueado = false;
            }
            catch (Exception)
            {
                // On any failure the half-built login is torn down: the service credentials are
                // blanked and the session is disposed, then the error is rethrown to the caller.
                LimparSessao();

                throw;
            }
        }

        private void ProcessarAutenticacao(Pessoa empresa)
        {
            // Points the shared service at the company before the configuration is loaded and
            // AutenticouEvent is published.
            _service.SetarIdEmpresa(empresa.Id);
            var configuracao = _configuracaoRepositoryRead.Get(empresa.Id);
            Sessao.AtualizarConfiguracao(ConfiguracaoProjection.Morfar(configuracao));
            EventPublisher.Publish(new AutenticouEvent());
        }

        public virtual async Task Bloquear()
        {
            // Only the token and the remote login are dropped here. The session object survives so
            // that Desbloquear can check the same user's password against it.
            await ExecutarLogOff();
            foreach (var bloqueioAplicacaoService in _container.ResolveAll<INavegacaoBloqueioService>())
            {
                bloqueioAplicacaoService.Bloquear();
            }
            DadosSistema.SetarBloqueado(true);
        }

        public virtual async Task AlterarSenha()
        {
            await ExecutarLogOff();
            foreach (var alterarSenha in _container.ResolveAll<INavegacaoAlterarSenhaService>())
            {
                alterarSenha.AlterarSenha();
            }

            // Password change leaves the application in the blocked state, the same as Bloquear.
            DadosSistema.SetarBloqueado(true);
        }

        public async Task ExecutarLogOff()
        {
            // The token file is deleted first, so a later Inicializar cannot restore this login
            // even if the remote call below fails.
            _xmlTokenFile.Delete();
            EventPublisher.Publish(new OcultarBuscaRapida());

            try
            {
                // Errors from the remote logoff are ignored, so logoff always completes locally.
                await _service.Canal<IAutenticacaoModuleService, Task>(service => service.ExecutarLogOffAsync());
            }
            catch (Exception)
            {
            }
            finally
            {
                EventPublisher.Publish(new ExecutouLogOffEvent());
                // Runs whether or not the remote call succeeded, so no stale token is sent on
                // later calls.
                _service.SetarToken(string.Empty);
            }
        }

        public async Task ExecutarLogOut()
        {
            await ExecutarLogOff();

            LimparSessao();
            // At this point Sessao is null, so listeners receive an event carrying no session.
            EventPublisher.Publish(new SessaoAtualizadaEvent(Sessao));
            NavegarPreAutenticacao();
        }

        public async Task TrocarEmpresa()
        {
            try
            {
                // The token is captured before logoff and LimparSessao, because after those calls
                // the session and its credentials are gone. The next PreAutenticar reuses this
                // token.
                _tokenTrocaEmpresa = Sessao?.GerarToken(string.Empty);
                await ExecutarLogOff();

                LimparSessao();
                EventPublisher.Publish(new SessaoAtualizadaEvent(Sessao));

                foreach (var navegacaoService in _container.ResolveAll<INavegacaoPreAutenticacaoService>())
                {
                    navegacaoService.TrocarEmpresa();
                }
            }
            catch (Exception ex)
            {
                // Any failure while switching company is shown to the user and then falls back to
                // a full logout.
                ex.ShowLastException("", false, false);
                await ExecutarLogOut();
            }
        }

        public void LimparSessao()
        {
            // Blanks the user name, password, token and company on the shared service before the
            // session is disposed.
            _service.SetarNomeUsuario(string.Empty)
                .SetarSenha(string.Empty)
                .SetarToken(string.Empty)
                .SetarIdEmpresa(string.Empty);

            SetarSessao(null);
        }

        public void Desbloquear(string senha)
        {
            // Requires an existing session. The password is checked against the session's own
            // access name, so only the user who blocked the system can unblock it.
            PreValidarNomeUsuarioESenha(Sessao.Acesso, senha);

            // Reloads the configuration for the selected company and republishes AutenticouEvent,
            // because it may have changed while the system was blocked.
            ProcessarAutenticacao(Sessao.Perfis.ItemSelecionado.Empresa);
            EventPublisher.Publish(new SessaoAtualizadaEvent(Sessao));

            foreach (var navegacaoBloqueioService in _container.ResolveAll<INavegacaoBloqueioService>())
            {
                navegacaoBloqueioService.Desbloquear();
            }
            _acessoRapidoService.SistemaBloqueado = false;
            DadosSistema.SetarBloqueado(false);
        }

        public bool PodeBloquear
        {
            // Compares type names rather than types, so any active view whose class is named
            // AutenticacoesView counts. Blocking is refused while the authentication view is open
            // in the work region.
            get => _container.Resolve<IRegionManager>().Regions[Regioes.TrabalhoRegion].ActiveViews
                .All(x => x.GetType().Name != typeof(AutenticacoesView).Name);
        }

        public bool PodeAlterarSenha
        {
            get
            {
                // Adds to the view check that resale, support and PedirMenu users can never change
                // their password here. A null session counts as none of these.
                return
                    _container.Resolve<IRegionManager>().Regions[Regioes.TrabalhoRegion].ActiveViews
                        .All(x => x.GetType().Name != typeof(AutenticacoesView).Name) &&
                    !(Sessao?.UsuarioRevenda ?? false) &&
                    !(Sessao?.UsuarioSuporte ?? false) &&
                    !(Sessao?.UsuarioPedirMenu ?? false);
            }
        }

        public bool PodeAutenticar
        {
            get
            {
                return _container.Resolve<IRegionManager>().Regions[Regioes.TrabalhoRegion].ActiveViews
                    .All(x => x.GetType().Name != typeof(AutenticacoesView).Name);
            }
        }

        public bool DeveAutorizar(IDireito direito, Modulo modulo)
        {
            // Delegates to the session, so Sessao must be set before this is called.
            return Sessao.TestarDireito(direito, modulo);
        }

        public AutorizacaoDto VerificarPermissao<TModulo, TDireito>() where TModulo : Modulo, new() where TDireito : class, IDireito, new()
        {
            var direito = new TDireito();
            // When third-party authorization is required, the session's own permission is not
            // enough, and the dialog is always shown.
            var forcarAutorizacao = ExigeAutorizacaoTerceiro();

            // Fast path: the current user authorizes themselves, with the current time, their name
            // and their discount limit.
            if (Sessao.VerificarPermissao<TModulo, TDireito>() && !forcarAutorizacao)
            {
                return new AutorizacaoDto
                {
                    Data = DateTime.Now,
                    Direito = DireitoProjection.ProjectedAsDto(direito),
                    NomeUsuario = Sessao.NomeUsuario,
                    LimiteDesconto = Sessao.LimiteDesconto,
                };
            }

            // The local dialog callback fills this value. It is returned only if the dialog closes
            // with OK.
            AutorizacaoDto autorizacao = null;
                
            async Task<bool> Dialogo(IDialogo dialogo)
            {
                var permissaoAcessoContext = dialogo as PermissaoAcessoDialogoDataContext;
                // A user field of exactly 15 characters with an empty password is sent as a hashed
                // code. Any other input goes through the normal user and password check.
                if (permissaoAcessoContext.Usuario?.Length == 15 && HelperString.IsNullOrEmpty(permissaoAcessoContext.Senha))
                {
                    autorizacao =
                        autorizacao = await AutorizarHash<TModulo, TDireito>(dialogo);
                }
                else
                {
                    autorizacao =
                        autorizacao = await Autorizar<TModulo, TDireito>(dialogo);
                }

                // When third-party authorization applies, an authorization granted to the
                // logged-in user is rejected. The dialog shows a warning and stays open, because
                // the callback returns false.
                if (autorizacao != null
                    && !HelperObject.Is<AutorizacaoDtoNull>(autorizacao)
                    && ExigeAutorizacaoTerceiro() && autorizacao.NomeUsuario == Sessao.NomeUsuario)
                {
                    permissaoAcessoContext.Aviso = "Usuário logado não pode se auto-autorizar. Solicite autorização de outro usuário.";
                    autorizacao = null;
                    return false;
                }

                // A null result and an AutorizacaoDtoNull both count as a refused authorization.
                return autorizacao != null && !HelperObject.Is<AutorizacaoDtoNull>(autorizacao);
            }

            var impressaoDigital = _impressaoDigitalService.UtilizaLeitorBiometrico
                ? "\n\nEncoste o dedo no leitor biométrico."
                : string.Empty;

            // The dialog text is the right's string form plus an optional fingerprint hint.
            // ObterImpressaoDigital is passed as the fingerprint callback.
            if (DialogoFactory.MostrarDialogoPermissaoAcesso(new TDireito() + impressaoDigital, Dialogo, ObterImpressaoDigital, false)
                != System.Windows.MessageBoxResult.OK)
            {
                return null;
            }

            return autorizacao;
        }

        private bool ExigeAutorizacaoTerceiro()
        {
            // Reads the flag from the selected profile's configuration and treats a missing flag
            // as false. Support, resale and PedirMenu users are exempt, as is a session whose name
            // equals "Usuário Administrador".
            return (Sessao.Perfis?.ItemSelecionado?.Configuracao?.ExigirAutorizacaoTerceiro == true)
                   && !Sessao.UsuarioSuporte && !Sessao.UsuarioRevenda && !Sessao.UsuarioPedirMenu
                   && Sessao.NomeUsuario?.Equals("Usuário Administrador") != true;
        }

        private async Task<AutorizacaoDto> Autorizar<TModulo, TDireito>(IDialogo dataContext) where TModulo : Modulo, new() where TDireito : class, IDireito, new()
        {
            var permissaoAcessoContext = dataContext as PermissaoAcessoDialogoDataContext;
            // Resolves IWService from the container for this call instead of using the injected
            // _service.
            var autorizacao = await _container
                .Resolve<IWService>()
                .Canal<IAutorizacaoModuleService, Task<AutorizacaoDto>>(
                    s => s.AutorizarAsync(permissaoAcessoContext?.Usuario, permissaoAcessoContext?.Senha, new TDireito().Codigo, new TModulo().Codigo));
            return autorizacao;
        }

        private async Task<AutorizacaoDto> AutorizarHash<TModulo, TDireito>(IDialogo dataContext) where TModulo : Modulo, new() where TDireito : class, IDireito, new()
        {
            var permissaoAcessoContext = dataContext as PermissaoAcessoDialogoDataContext;
            // The typed user field is encrypted with TripleDES in ECB mode with PKCS7 padding,
            // using the key from Hash. The cipher text is sent as the hash token.
            var token = TripleDes.Cifrar(permissaoAcessoContext.Usuario, Hash.RetornarChavePrivadaInformacaoDecifrada(), CipherMode.ECB, PaddingMode.PKCS7);
            var autorizacao = await _container
                .Resolve<IWService>()
                .Canal<IAutorizacaoModuleService, Task<AutorizacaoDto>>(
                    s => s.AutorizarHashAsync(token, new TDireito().Codigo, new TModulo().Codigo));
            return autorizacao;
        }

        private void ObterImpressaoDigital(IDialogo dataContext)
        {
            // Runs asynchronously. Both callbacks may come back off the UI thread, which is why
            // the confirm and retry steps are marshalled through ThreadPrincipal.
            _impressaoDigitalService.ObterImpressaoDigital(usuario =>
            {
                if (usuario == null)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Nenhum usuário localizado por impressão digital!", false, System.Windows.HorizontalAlignment.Center);

                    return;
                }

                var permissaoAcessoContext = dataContext as PermissaoAcessoDialogoDataContext;
                // Fills the dialog with the matched user's name and password, then confirms on the
                // main thread, as if the user had typed them.
                permissaoAcessoContext.Usuario = usuario.Nome;
                permissaoAcessoContext.Senha = usuario.Senha;
                ThreadPrincipal.Executar(async () => await permissaoAcessoContext.Confirmar());
            }, excecao =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    // If the user chooses to retry, the fingerprint read starts again with the
                    // same dialog context.
                    if (excecao.ShowLastException("Tentar novamente?", true, false))
                    {
                        ObterImpressaoDigital(dataContext);
                    }
                });
            });
        }

        public async Task<AutorizacaoDto> Autorizar(Token token, IDireito direito, Modulo modulo)
        {
            // Uses the token's name and password directly, without a dialog or any
            // self-authorization check.
            var autorizacao = await _service.Canal<IAutorizacaoModuleService, Task<AutorizacaoDto>>(
                service => service.AutorizarAsync(token.NomeUsuario, token.Senha, direito.Codigo, modulo.Codigo));

            return autorizacao;
        }

        public async Task<AutorizacaoDto> AutorizarHash(Token token, IDireito direito, Modulo modulo)
        {
            // The token's NomeUsuario is sent as the hash value itself, so the caller must already
            // have put the encrypted code there.
            var autorizacao = await _service.Canal<IAutorizacaoModuleService, Task<AutorizacaoDto>>(
                service => service.AutorizarHashAsync(token.NomeUsuario, direito.Codigo, modulo.Codigo));

            return autorizacao;
        }

    }
}
