/*
 * Holds the iFood integration settings for editing and drives a two-step credential flow against
 * the iFood API. GerarUserCode asks for a user code and verifier, opens the verification URL and
 * creates an empty UserCode field for the user to type the authorization code into. GerarToken
 * then trades that code and the stored verifier for an access token, a refresh token and an
 * expiry. The Pode* predicates gate the commands so these steps run in that order, and
 * RecriarCredenciais clears everything so the flow can start again. ProjectedAsViewModel loads the
 * fields from Dto.Saida.Ifood, and AtualizarDto writes them back as a new IfoodDto.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class IfoodViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        /// <summary>
        /// API client built once in the constructor from the system proxy and shared by
        /// GerarUserCode and GerarToken.
        /// </summary>
        private readonly ApiIfood _api;

        public TextoViewModel MerchantId
        {
            get { return GetProperty(() => MerchantId); }
            set { SetProperty(() => MerchantId, value); }
        }

        /// <summary>
        /// Null means no token is held; the guards treat null and an empty Valor alike through ?.
        /// and IsNullOrEmpty.
        /// </summary>
        public TextoReadOnlyViewModel AccessToken
        {
            get { return GetProperty(() => AccessToken); }
            set { SetProperty(() => AccessToken, value); }
        }

        /// <summary>
        /// Null until a user code is requested or one was persisted; once it has a value,
        /// GerarUserCodeCommand is disabled and GerarTokenCommand can run.
        /// </summary>
        public TextoViewModel UserCode
        {
            get { return GetProperty(() => UserCode); }
            set { SetProperty(() => UserCode, value); }
        }

        /// <summary>
        /// Plain auto-properties like this one raise no change notification, unlike the
        /// GetProperty-backed ones, so a bound view is not told when they change.
        /// </summary>
        public string AuthorizationCodeVerifier { get; set; }

        public string VerificationUrlComplete { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>
        /// Local clock time derived from the token's expiresIn; reset to DateTime.MinValue by
        /// RecriarCredenciais.
        /// </summary>
        public DateTime AccessTokenExpirationTime { get; set; }

        public BoleanoViewModel ConfirmarAutomaticamente
        {
            get { return GetProperty(() => ConfirmarAutomaticamente); }
            set { SetProperty(() => ConfirmarAutomaticamente, value); }
        }

        public BoleanoViewModel ImprimirAoConfirmar
        {
            get { return GetProperty(() => ImprimirAoConfirmar); }
            set { SetProperty(() => ImprimirAoConfirmar, value); }
        }

        /// <summary>
        /// Chooses which client ID and secret Constantes returns, so it should hold the same value
        /// for GerarUserCode and for GerarToken.
        /// </summary>
        public BoleanoViewModel IsRestaurante
        {
            get { return GetProperty(() => IsRestaurante); }
            set { SetProperty(() => IsRestaurante, value); }
        }

        public IfoodViewModel(ConfiguracaoDto dto)
            : base(dto)
        {
            _api = new ApiIfood(DadosSistema.ObterProxy());

            // The API-backed actions are AsyncCommands; each is paired with its Pode* predicate as
            // the can-execute check.
            GerarUserCodeCommand = new AsyncCommand(GerarUserCode, PodeGerarUserCode);
            GerarTokenCommand = new AsyncCommand(GerarToken, PodeGerarToken);
            RecriarCredenciaisCommand = new DelegateCommand(RecriarCredenciais, PodeRecriarCredenciais);
            ExcluirProdutosCommand = new AsyncCommand(ExcluirProdutos, PodeExcluirProdutos);
        }

        /// <summary>
        /// Deleting products needs an access token and a logged-in reseller or support user.
        /// </summary>
        private bool PodeExcluirProdutos()
        {
            return !string.IsNullOrEmpty(AccessToken?.Valor) &&
                    (DadosSistema.UsuarioRevendaLogado || DadosSistema.UsuarioSuporteLogado);
        }

        private async Task ExcluirProdutos()
        {
            var result = DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja excluir os produtos " +
                                                             "que possuem Código PDV no iFood?");
            // Any answer other than Yes returns before the loader is shown.
            if (result != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            LoaderProcessoService.MostrarLoader("Processando...");

            // The continuation runs whether or not the service call failed, so the loader is
            // always hidden; a fault shows the exception, otherwise a completion dialog.
            await DadosSistema.GetService().Canal<ICardapioModuleService, Task>(service =>
            {
                return service.ExcluirProdutosIfoodAsync();
            }).ContinueWith(task =>
            {
                // The continuation may run off the UI thread, so the loader and dialogs are driven
                // through the main thread.
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);

                        return;
                    }

                    DialogoFactory.MostrarDialogoConfirma("Concluído!");
                });
            });
        }

        private bool PodeRecriarCredenciais()
        {
            return !string.IsNullOrEmpty(AccessToken?.Valor);
        }

        /// <summary>
        /// With AccessToken and UserCode null, PodeGerarUserCode becomes true again when a merchant
        /// ID exists; the cleared state is saved only when AtualizarDto runs.
        /// </summary>
        private void RecriarCredenciais()
        {
            AccessToken = null;
            UserCode = null;
            AuthorizationCodeVerifier = string.Empty;
            VerificationUrlComplete = string.Empty;
            RefreshToken = string.Empty;
            AccessTokenExpirationTime = DateTime.MinValue;
        }

        /// <summary>
        /// A token is requested only after the user typed a code and while no token is held, which
        /// prevents a second exchange.
        /// </summary>
        private bool PodeGerarToken()
        {
            return !string.IsNullOrEmpty(UserCode?.Valor) &&
                    string.IsNullOrEmpty(AccessToken?.Valor);
        }

        private Task GerarToken()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The authorization code is whatever the user typed into UserCode, sent with the
            // verifier that GerarUserCode stored.
            var createToken = CreateToken
                                .Criar()
                                .ComClientId(Constantes.GetClientId(IsRestaurante.Valor))
                                .ComGrantType("authorization_code")
                                .ComClientSecret(Constantes.GetClientSecret(IsRestaurante.Valor))
                                .ComAuthorizationCode(UserCode.Valor)
                                .ComAuthorizationCodeVerifier(AuthorizationCodeVerifier);

            // Returns the continuation, so the command's task ends only after the continuation has
            // run.
            return _api.PostAsync<CreateToken, Token>(createToken).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);

                        return;
                    }

                    // Reached only when the call did not fault.
                    var token = task.Result;

                    AccessToken = new TextoReadOnlyViewModel(new TextoDto()
                    {
                        Titulo = "Access Token",
                        Valor = token.accessToken
                    });
                    RefreshToken = token.refreshToken;
                    // Example: expiresIn 21600 received at 10:00 gives an expiry of 16:00 on the
                    // local clock.
                    AccessTokenExpirationTime = DateTime.Now.AddSeconds(token.expiresIn);
                });
            });
        }

        /// <summary>
        /// A user code needs a merchant ID and is blocked once a code is present.
        /// </summary>
        private bool PodeGerarUserCode()
        {
            return !string.IsNullOrEmpty(MerchantId?.Valor) &&
                    string.IsNullOrEmpty(UserCode?.Valor);
        }

        private Task GerarUserCode()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Only the client ID is sent for this request.
            var createUserCode = CreateUserCode
                                    .Criar()
                                    .ComClientId(Constantes.GetClientId(IsRestaurante.Valor));

            return _api.PostAsync<CreateUserCode, MelriRa.Infrastructure
                                                .Crosscutting.Service.ApiIfood
                                                .Classes.V1_0.Authentication
                                                .UserCode>(createUserCode).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);

                        return;
                    }

                    var userCode = task.Result;

                    // The verifier is kept here because GerarToken must send it back with the
                    // authorization code.
                    VerificationUrlComplete = userCode.verificationUrlComplete;
                    AuthorizationCodeVerifier = userCode.authorizationCodeVerifier;

                    DialogoFactory.MostrarDialogoConfirma("Acesse o Portal do iFood e autorize o Sistema ZenriZo para acessar a integração com a sua loja.");

                    // Opens the verification URL through the shell so the user can authorize
                    // access there.
                    Process.Start(VerificationUrlComplete);

                    // A fresh field with no Valor set; the user types the authorization code into
                    // it, which enables GerarTokenCommand.
                    UserCode = new TextoViewModel(new TextoDto()
                    {
                        Titulo = "Código de autorização"
                    });
                });
            });
        }

        /// <summary>
        /// An empty stored token or code becomes null so the guards see it as absent; the Ifood
        /// members of Dto.Saida are read without null checks.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            MerchantId = new TextoViewModel(Dto.Saida.Ifood.MerchantId);
            AccessToken = string.IsNullOrEmpty(Dto.Saida.Ifood.AccessToken.Valor) ? null : new TextoReadOnlyViewModel(Dto.Saida.Ifood.AccessToken);
            UserCode = string.IsNullOrEmpty(Dto.Saida.Ifood.UserCode.Valor) ? null : new TextoViewModel(Dto.Saida.Ifood.UserCode);
            AuthorizationCodeVerifier = Dto.Saida.Ifood.AuthorizationCodeVerifier.Valor;
            RefreshToken = Dto.Saida.Ifood.RefreshToken.Valor;
            AccessTokenExpirationTime = Dto.Saida.Ifood.AccessTokenExpirationTime.Valor;
            ConfirmarAutomaticamente = new BoleanoViewModel(Dto.Saida.Ifood.ConfirmarAutomaticamente);
            ImprimirAoConfirmar = new BoleanoViewModel(Dto.Saida.Ifood.ImprimirAoConfirmar);
            IsRestaurante = new BoleanoViewModel(Dto.Saida.Ifood.IsRestaurante);
        }

        /// <summary>
        /// Replaces Saida.Ifood with a new IfoodDto built from the current fields; a null token or
        /// code is saved as TextoDtoNull.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAtual = dto as ConfiguracaoDto;

            dtoAtual.Saida.Ifood = new IfoodDto()
            {
                MerchantId = MerchantId.Dto,
                AccessToken = AccessToken?.Dto ?? new TextoDtoNull(),
                UserCode = UserCode?.Dto ?? new TextoDtoNull(),
                AccessTokenExpirationTime = new DataHoraDto() { Valor = AccessTokenExpirationTime },
                RefreshToken = new TextoDto() { Valor = RefreshToken },
                AuthorizationCodeVerifier = new TextoDto() { Valor = AuthorizationCodeVerifier },
                ConfirmarAutomaticamente = ConfirmarAutomaticamente.Dto,
                ImprimirAoConfirmar = ImprimirAoConfirmar.Dto,
                IsRestaurante = IsRestaurante.Dto
            };

            // The base update runs after Ifood has been replaced on the same object.
            base.AtualizarDto(ref dtoAtual);
        }

        #region Commands

        /// <summary>
        /// All four commands are assigned in the constructor.
        /// </summary>
        public ICommand GerarTokenCommand { get; set; }

        public ICommand GerarUserCodeCommand { get; set; }

        public ICommand RecriarCredenciaisCommand { get; set; }

        public ICommand ExcluirProdutosCommand { get; set; }

        #endregion
    }
}
