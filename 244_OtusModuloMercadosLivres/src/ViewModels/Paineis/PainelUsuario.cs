/*
 * Shows the logged-in seller's data and lets the user switch accounts. Load starts a background
 * thread that waits 500 ms and checks the token. If the token is valid, ObterUser is run on the
 * main thread and fills User from /users/{id}. If it is not valid, the panel returns to
 * PainelValidarToken. TrocarUsuario asks for confirmation, opens the logout page, deletes the
 * token through the WCF channel, clears the API service's token and goes back to validation.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Usuarios;

namespace Otus.Modulo.MercadosLivres.ViewModels.Paineis
{
    public class PainelUsuario : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IMercadoLivreApiService _mercadoLivreApiService;
        private readonly IWService _service;

        public PainelUsuario( Seletor<IPainel> seletor, IMercadoLivreApiService mercadoLivreApiService, IWService service)
        {
            _seletor = seletor;
            _mercadoLivreApiService = mercadoLivreApiService;
            _service = service;

            // DelegateCommand without a CanExecute, so switching users is always available.
            TrocarUsuarioCommand = new DelegateCommand(TrocarUsuario);
        }

        private void TrocarUsuario()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Você será desconectado do Mercado Livre. Deseja continuar?") ==
                MessageBoxResult.Yes)
            {
                // Process.Start with a URL goes through the shell, which opens the page in the
                // default browser.
                Process.Start("https://www.mercadolibre.com/jms/mlb/lgz/logout?go=https://www.mercadolivre.com.br#menu-user");
                _service.Canal<IMercadoLivreModuleService>(service => service.ExcluirToken());
                // The token is cleared before PainelValidarToken is selected, because that panel's
                // Load checks the API service's token state.
                _mercadoLivreApiService.LimparToken();
                _seletor.Selecionar<PainelValidarToken>();
            }
        }

        /// <summary>
        /// async void: no caller can observe a failure, so every exception is caught and shown
        /// here.
        /// </summary>
        private async void ObterUser()
        {
            try
            {

                var id = _mercadoLivreApiService.GetSellerId();
                // The seller id is inserted into the path; for example, an id of 123 gives
                // "/users/123". It is sent with an empty set of extra parameters. The result is
                // assigned to User, which raises its change notification for the view.
                User = await _mercadoLivreApiService.GetUnprotectedAsync<UserResponse>($"/users/{id}", Enumerable.Empty<KeyValuePair<string, string>>());

            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        public UserResponse User
        {
            get { return GetProperty(()=>User); }
            set { SetProperty(()=>User, value); }
        }

        public void Load()
        {

            // The 500 ms pause and the token check run off the UI thread; anything that touches
            // the panel or the Seletor is sent back through ThreadPrincipal.Executar.
            var thread = new Thread(() =>
            {
                Thread.Sleep(500);

                try
                {
                    if (_mercadoLivreApiService.IsTokenValido)
                    {
                        ThreadPrincipal.Executar(ObterUser);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            _seletor.Selecionar<PainelValidarToken>();
                        });
                    }
                }
                catch (Exception e)
                {
                    // An exception from the token check is passed to the main thread so that it
                    // can be shown there.
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(e);
                    });
                }
                finally
                {
                    // Runs whether the check succeeded, failed or switched panels, so pending
                    // messages are processed and focus is restored every time.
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

        public ICommand TrocarUsuarioCommand { get; set; }
    }
}
