/*
 * Backs the login form. Autenticar fetches the user's profiles, wraps the name, password and
 * profiles in an Autenticacao, and navigates to the company-selection view with it under the
 * type's name. Any error is shown in a dialog, including the Autenticacao constructor rejecting a
 * user with no profiles. The fields are cleared afterwards in every case.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Usuarios.Models;
using Servidor.Modulo.Usuarios.Views;

namespace Servidor.Modulo.Usuarios.ViewModels
{
    public class UsuariosFichaViewModel : NavigationBase
    {
        #region Construtor

        private readonly IUsuarioAppService _usuarioAppService;
        public UsuariosFichaViewModel(IInstanciaService instanciaService) : base("")
        {
            _usuarioAppService = instanciaService.RetornarInstancia<IUsuarioAppService>();
            AutenticarCommand = new DelegateCommand(Autenticar, PodeAutenticar);
            CancelarCommand = new DelegateCommand(FecharView);
            SetarFocoNaSenhaCommand = new DelegateCommand(SetarFoco);
        }

        #endregion

        #region Autenticar
        public async void Autenticar()
        {
            try
            {
                var perfis = await _usuarioAppService.ObterPerfis(NomeUsuario);
                // Toggling instead of assigning true always changes the value, so SetProperty
                // raises a change notification on every call.
                FocoNoUsuario = !FocoNoUsuario;
                // The Autenticacao is built before Navegar runs, so an empty profile list throws
                // here and navigation never starts.
                Navegar(typeof(EmpresasFichaView).Name,
                                    (NavigationResult result) =>
                                    {
                                    }, new NavigationParameters { { typeof(Autenticacao).Name, new Autenticacao(NomeUsuario, Senha, perfis) } });
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                // Cleared after both success and failure, which also makes PodeAutenticar false
                // until both fields are typed again.
                NomeUsuario = string.Empty;
                Senha = string.Empty;
            }
        }

        protected virtual bool PodeAutenticar()
        {
            // Null or empty text blocks the command, while whitespace-only text passes.
            return !string.IsNullOrEmpty(NomeUsuario) && !string.IsNullOrEmpty(Senha);
        }

        private void SetarFoco()
        {
            // Toggled for the same reason as FocoNoUsuario: every call produces a change
            // notification.
            FocoNaSenha = !FocoNaSenha;
        }
        #endregion

        #region Propriedades

        public bool FocoNaSenha
        {
            get { return GetProperty(() => FocoNaSenha); }
            set { SetProperty(() => FocoNaSenha, value); }
        }

        public ICommand AutenticarCommand { get; set; }
        public ICommand CancelarCommand { get; set; }
        public ICommand SetarFocoNaSenhaCommand { get; set; }
        public bool FocoNoUsuario
        {
            get { return GetProperty(() => FocoNoUsuario); }
            set { SetProperty(() => FocoNoUsuario, value); }
        }

        public string NomeUsuario
        {
            get { return GetProperty(() => NomeUsuario); }
            set { SetProperty(() => NomeUsuario, value); }
        }

        public string Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }
        #endregion
    }
}
