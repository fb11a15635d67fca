/*
 * Edits the Dominio section of a ConfiguracaoDto: the accountant key, the integration key, an
 * access token and its expiry time. Generating an integration key is a chain started by
 * GerarChaveIntegracaoCommand. First a token is requested, then the accountant office details are
 * fetched with that token, then the user confirms them in a yes/no dialog, and only after that is
 * the integration confirmed and its key shown. Each step hides the loader, and if its task faulted
 * it shows the exception and returns, so the later steps do not run. ProjectedAsViewModel fills
 * the properties from the DTO, and AtualizarDto builds a fresh DominioDto from them.
 */
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Compras;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Classes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class DominioViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        private readonly ApiZenrizoService _apiZenrizo;
        private readonly ApiZenrizoDominioService _api;

        public DominioViewModel(ConfiguracaoDto dto) : base(dto)
        {
            _apiZenrizo = new ApiZenrizoService(DadosSistema.ObterProxy());
            _api = new ApiZenrizoDominioService(DadosSistema.ObterProxy());
            // Generate is enabled only while an accountant key is filled in and no integration key
            // exists. Remove needs an integration key. So the two commands are never enabled at
            // the same time.
            GerarChaveIntegracaoCommand = new AsyncCommand(GerarChaveIntegracao, PodeGerarChaveIntegracao, false, default);
            RemoverChaveIntegracaoCommand = new DelegateCommand(RemoverChaveIntegracao, PodeRemoverChaveIntegracao);
        }

        private bool PodeGerarChaveIntegracao() => !string.IsNullOrEmpty(ChaveContador?.Valor) && string.IsNullOrEmpty(ChaveIntegracao?.Valor);

        private async Task GerarChaveIntegracao()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            var token = ObterTokenDominio.Criar()
                                         .ComClientId(Constantes.GetClientId())
                                         .ComClientSecret(Constantes.GetClientSecret())
                                         .ComAudience(Constantes.GetAudience());

            // The continuation runs whether the token request succeeded or failed, and its body is
            // run through ThreadPrincipal.Executar because it sets bound properties and the
            // loader.
            await _apiZenrizo.PostAsync<TokenDominio>(token).ContinueWith(task => ThreadPrincipal.Executar(async () =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                var result = task.Result;

                // An empty access_token ends the flow with nothing shown: no expiry, no token and
                // no office lookup.
                if (!string.IsNullOrEmpty(result.access_token))
                {
                    // The expiry is local time plus expires_in seconds. For example, expires_in
                    // 3600 received at 10:00 gives 11:00.
                    TempoExpiracao = DateTime.Now.AddSeconds(result.expires_in);
                    Token = new TextoReadOnlyViewModel(
                        new TextoDto{ Titulo = "Token", Valor = result.access_token });

                    await ObterInformacaoEscritorioContabilidade(result);
                }
            }));
        }

        private async Task ObterInformacaoEscritorioContabilidade(TokenDominio result)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The lookup is keyed by the accountant key the user typed and authorised with the
            // token just obtained.
            var informacaoContador = ObterInformacaoContador.Criar()
                                                            .ComChaveContador(ChaveContador.Valor)
                                                            .ComToken(result.access_token)
                                                            .ComProxy(DadosSistema.ObterProxy());

            await _api.ObterInformacaoContador<InformacaoContador>(informacaoContador).ContinueWith(task => ThreadPrincipal.Executar(async () =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                var resultInformacaoContador = task.Result;
                // The token is passed along with the office data so the confirmation call reuses
                // the same access_token.
                await ConfirmarIntegracao(result, resultInformacaoContador);
            }));
        }

        private async Task ConfirmarIntegracao(TokenDominio result, InformacaoContador resultInformacaoContador)
        {
            var msg = "Os dados abaixo estão corretos?\n\n"
                      + $"Escritório de contabilidade: {resultInformacaoContador.accountantOfficeName}\n"
                      + $"CNPJ da contabilidade: {resultInformacaoContador.accountantOfficeNationalIdentity}\n"
                      + $"Cliente: {resultInformacaoContador.clientName}\n"
                      + $"CNPJ do cliente: {resultInformacaoContador.clientNationalIdentity}";

            // Answering No leaves the token and expiry set but no integration key, so the generate
            // command stays available for another try.
            var sim = DialogoFactory.MostrarDialogoSimNao(msg) == MessageBoxResult.Yes;
            if (sim)
            {
                LoaderProcessoService.MostrarLoader("Processando...");

                var confirmacaoIntegracao = ObterConfirmacaoIntegracao.Criar()
                                                                      .ComChaveContador(ChaveContador.Valor)
                                                                      .ComToken(result.access_token)
                                                                      .ComProxy(DadosSistema.ObterProxy());

                await _api.ConfirmarIntegracao<ConfirmarIntegracao>(confirmacaoIntegracao).ContinueWith(task => ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var confirmacao = task.Result;
                    // Once this is set, PodeGerarChaveIntegracao reports false and
                    // PodeRemoverChaveIntegracao reports true.
                    ChaveIntegracao = new TextoReadOnlyViewModel(
                        new TextoDto { Titulo = "Chave de integração", Valor = confirmacao.integrationKey });
                }));
            }
        }

        private bool PodeRemoverChaveIntegracao() => !string.IsNullOrEmpty(ChaveIntegracao?.Valor);

        /// <summary>
        /// The accountant key is emptied on the existing TextoViewModel rather than replaced. The
        /// integration key and token become null, and AtualizarDto writes these out as
        /// TextoDtoNull.
        /// </summary>
        private void RemoverChaveIntegracao()
        {
            ChaveContador.Valor = string.Empty;
            ChaveIntegracao = null;
            TempoExpiracao = DateTime.MinValue;
            Token = null;
        }

        public TextoReadOnlyViewModel ChaveIntegracao
        {
            get { return GetProperty<TextoReadOnlyViewModel>(() => ChaveIntegracao); }
            set { SetProperty(() => ChaveIntegracao, value); }
        }

        public TextoViewModel ChaveContador
        {
            get { return GetProperty<TextoViewModel>(() => ChaveContador); }
            set { SetProperty(() => ChaveContador, value); }
        }

        /// <summary>
        /// Unlike the other properties, this is a plain auto-property and does not go through
        /// GetProperty/SetProperty.
        /// </summary>
        public DateTime TempoExpiracao { get; set; }

        public TextoViewModel Token
        {
            get { return GetProperty<TextoViewModel>(() => Token); }
            set { SetProperty(() => Token, value); }
        }

        public override void ProjectedAsViewModel()
        {
            ChaveContador = new TextoViewModel(Dto.Geral.Dominio.ChaveContador);
            // An empty stored integration key becomes null here, so removing is disabled and
            // generating depends only on the accountant key.
            ChaveIntegracao = string.IsNullOrEmpty(Dto.Geral.Dominio.ChaveIntegracao.Valor) ? null :
                              new TextoReadOnlyViewModel(Dto.Geral.Dominio.ChaveIntegracao);
            TempoExpiracao = Dto.Geral.Dominio.TempoExpiracao.Valor;
            Token = new TextoViewModel(Dto.Geral.Dominio.Token);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoBase = dto as ConfiguracaoDto;
            // The whole DominioDto is replaced. A null integration key or token is written as
            // TextoDtoNull, not as null.
            dtoBase.Geral.Dominio = new DominioDto
                                    {
                                        ChaveContador = ChaveContador.Dto,
                                        ChaveIntegracao = ChaveIntegracao?.Dto ?? new TextoDtoNull(),
                                        TempoExpiracao = new DataHoraDto { Valor = TempoExpiracao },
                                        Token = Token?.Dto ?? new TextoDtoNull()
                                    };
            // The base update runs after the Dominio section has been rebuilt.
            base.AtualizarDto(ref dtoBase);
        }

        public ICommand GerarChaveIntegracaoCommand { get; set; }

        public ICommand RemoverChaveIntegracaoCommand { get; set; }
    }
}
