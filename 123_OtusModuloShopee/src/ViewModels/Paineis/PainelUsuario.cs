/*
 * Panel for a connected Shopee account that shows the store data fetched for the user and offers
 * to disconnect. Load checks the token and either fetches the store or sends the shared selector
 * back to PainelValidarToken. Switching user, once confirmed, revokes authorization, deletes the
 * stored token through IShopeeModuleService, clears User and returns to the token check.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using DevExpress.Mvvm;

using MelriRa.Distributed.Wcf.Main.Contracts.ShopeesModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Tree;
using MelriRa.Infrastructure.Crosscutting.Service.ApiMercadoLivre.Classe;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Usuarios;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Shopee.ViewModels.Paineis
{
    public class PainelUsuario : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IShopeeApiService _shopeeApiService;
        /// <summary>
        /// Not among the overridden parameters, so the container supplies it through its own
        /// registration.
        /// </summary>
        private readonly IWService service;
        public PainelUsuario(Seletor<IPainel> seletor, IShopeeApiService shopeeApiService, IWService service)
        {
            _seletor = seletor;
            _shopeeApiService = shopeeApiService;
            this.service = service;
            TrocarUsuarioCommand = new DelegateCommand(TrocarUsuario);
        }

        private void TrocarUsuario()
        {
            // Nothing changes unless the user answers Yes to the warning that the Shopee session
            // will end.
            if (DialogoFactory.MostrarDialogoSimNao("Você será desconectado da Shopee. Deseja continuar?", false) == MessageBoxResult.Yes)
            {
                _shopeeApiService.UnautorizarAsync();
                this.service.Canal<IShopeeModuleService>(service =>
                {
                    service.ExcluirToken();
                });
                // Clearing User matters because ObterUser fetches only when User is null. Without
                // this, the previous account's store data would stay shown after logging back in.
                LimparUsuario();
                _seletor.Selecionar<PainelValidarToken>();
            }
        }

        private void LimparUsuario()
        {
            User = null;
        }

        private async void ObterUser()
        {
            try
            {
                if (HelperObject.IsNull(User))
                    User = await _shopeeApiService.ObterLojaAsync();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public UserResponse User { get => GetProperty(() => User); set => SetProperty(() => User, value); }

        public void Load()
        {
            // The check runs on a new thread after a 100 ms pause, so Load returns at once. Every
            // outcome, errors included, is passed to ThreadPrincipal.Executar instead of changing
            // the panel from this thread.
            new Thread(() =>
            {
                Thread.Sleep(100);
                try
                {
                    if (_shopeeApiService.IsTokenValido())
                    {
                        ThreadPrincipal.Executar(ObterUser);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => _seletor.Selecionar<PainelValidarToken>());
                    }
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() => { HelperException.ShowLastException(ex); });
                }
                finally
                {
                    // The finally block runs whether the check succeeded, redirected or failed, so
                    // messages are processed and focus is restored in every case.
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

        public ICommand TrocarUsuarioCommand { get; set; }
    }
}
