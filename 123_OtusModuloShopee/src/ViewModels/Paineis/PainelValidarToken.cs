/*
 * Entry panel of the Shopee flow, which decides on load whether an existing token can be used.
 * With no token it enables the login command. With an invalid token it tries one revalidation,
 * then either enables login or moves to PainelUsuario. With a valid token it moves straight to
 * PainelUsuario. Starting login calls AutorizarAsync and moves to PainelObterToken, where the code
 * and shop id are entered.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using DevExpress.Mvvm;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiMercadoLivre.Classe;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Shopee.ViewModels.Paineis
{
    public class PainelValidarToken : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IShopeeApiService _shopeeApiService;

        /// <summary>
        /// Stays false until Load finds that a login is needed. It is the only condition that
        /// enables the login command.
        /// </summary>
        public bool DeveEfetuarLoginShopee { get => GetProperty(() => DeveEfetuarLoginShopee); set => SetProperty(() => DeveEfetuarLoginShopee, value); }


        public PainelValidarToken(Seletor<IPainel> seletor, IShopeeApiService shopeeLivreApiService)
        {
            _seletor = seletor;
            _shopeeApiService = shopeeLivreApiService;
            ExecutarLoginCommand = new DelegateCommand(ExecutarLogin, PodeExcecutarLogin);
        }

        private bool PodeExcecutarLogin()
        {
            return DeveEfetuarLoginShopee;
        }

        private void ExecutarLogin()
        {
            _shopeeApiService.AutorizarAsync();
            _seletor.Selecionar<PainelObterToken>();
        }

        public void Load()
        {
            // The checks run on a new thread after a 100 ms pause, so Load returns immediately.
            // Changes to panel state and to the selector are passed to ThreadPrincipal.Executar.
            new Thread(async () =>
            {
                Thread.Sleep(100);
                try
                {
                    if (!_shopeeApiService.PossuiToken())
                    {
                        ThreadPrincipal.Executar(() => { DeveEfetuarLoginShopee = true; });
                        return;
                    }

                    if (!_shopeeApiService.IsTokenValido())
                    {
                        try
                        {
                            // Revalidation errors are swallowed here. The recheck below decides
                            // the outcome, so a failed refresh leads to enabling login.
                            await _shopeeApiService.RevalidarAsync();
                        }
                        catch { }

                        if (!_shopeeApiService.IsTokenValido())
                            ThreadPrincipal.Executar(() => { DeveEfetuarLoginShopee = true; });
                        else
                            ThreadPrincipal.Executar(() => _seletor.Selecionar<PainelUsuario>());
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => _seletor.Selecionar<PainelUsuario>());
                    }
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        // An exception whose message contains this phrase is treated as a need for
                        // a new login, not as an error to report. Any other message is shown to
                        // the user.
                        if (ex.Message.Contains("autorização expirou"))
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                DeveEfetuarLoginShopee = true;
                            });
                        }
                        else
                        {
                            HelperException.ShowLastException(ex);
                        }
                    });
                }
                finally
                {
                    // Runs after every outcome, including the early return when no token exists.
                    ThreadPrincipal.Executar(() =>
                    {
                        ProcessMessages();
                        RecuperarFoco();
                    });
                }
            }).Start();
        }

        public void UnLoad()
        {

        }

        public void FecharMethod()
        {

        }

        public bool PodeVoltar()
        {
            return false;
        }

        public ICommand ExecutarLoginCommand { get; set; }
    }
}
