/*
 * Entry panel of the login flow. Load waits 500 ms on a background thread and tries to revalidate
 * a token that is stored but no longer valid. It then goes to PainelUsuario if the token is valid;
 * otherwise it sets DeveEfetuarLoginMercadoLivre, which is also what enables the login command.
 * ExecutarLogin opens the authorization page in the browser with the app's client id and moves to
 * PainelObterToken, where the user enters the code the site returns.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Infraestrutura.Properties;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.MercadosLivres.ViewModels.Paineis
{
    public class PainelValidarToken : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IMercadoLivreApiService _mercadoLivreApiService;

        public PainelValidarToken( Seletor<IPainel> seletor, IMercadoLivreApiService mercadoLivreApiService)
        {
            _seletor = seletor;
            _mercadoLivreApiService = mercadoLivreApiService;

            // The command can run only while DeveEfetuarLoginMercadoLivre is true, and that flag
            // is set only when Load finds no usable token or hits an error.
            ExecutarLoginCommand = new DelegateCommand(ExecutarLogin, PodeExcecutarLogin);
        }

        private bool PodeExcecutarLogin()
        {
            return DeveEfetuarLoginMercadoLivre;
        }

        private void ExecutarLogin()
        {
            // response_type=code asks for an authorization code, which the user then enters as
            // Codigo in PainelObterToken.
            Process.Start($"https://auth.mercadolivre.com.br/authorization?response_type=code&client_id={MercadoLivreUtils.ClientId}");
            _seletor.Selecionar<PainelObterToken>();
        }

        public bool DeveEfetuarLoginMercadoLivre
        {
            get { return GetProperty(() => DeveEfetuarLoginMercadoLivre); }
            set { SetProperty(() => DeveEfetuarLoginMercadoLivre, value); }
        }

        public void Load()
        {
            // The async lambda becomes an async void ThreadStart. After the await, the rest of the
            // lambda continues on a thread-pool thread, and UI changes still go through
            // ThreadPrincipal.Executar.
            var thread = new Thread(async () =>
            {
                Thread.Sleep(500);

                try
                {
                    // There are three cases: with no token, this step is skipped and login is
                    // required. A valid token goes straight to the user panel. An invalid token is
                    // revalidated first and then checked again below.
                    if (_mercadoLivreApiService.PossuiToken && !_mercadoLivreApiService.IsTokenValido)
                        await _mercadoLivreApiService.RevalidarAsync();

                    if (_mercadoLivreApiService.IsTokenValido)
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            _seletor.Selecionar<PainelUsuario>();
                        });

                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            DeveEfetuarLoginMercadoLivre = true;
                        });
                    }
                }
                catch (Exception e)
                {
                    // On any failure, including a failed revalidation, login is enabled so the
                    // user can start over, and the error is shown.
                    ThreadPrincipal.Executar(() =>
                    {
                        DeveEfetuarLoginMercadoLivre = true;
                        HelperException.ShowLastException(e);
                    });
                }
                finally
                {
                    // Runs in every case, after whichever branch was taken.
                    ThreadPrincipal.Executar(() =>
                    {
                        ProcessMessages();
                        RecuperarFoco();
                    });
                }
            });

            thread.Start();
        }

        public void UnLoad()
        {
        }

        public void FecharMethod()
        {
        }

        public bool PodeVoltar()
        {
            // Always false: this panel offers no way back.
            return false;
        }

        public ICommand ExecutarLoginCommand { get; set; }
    }
}
