/*
 * Receives the Autenticacao sent by navigation and shows its company profiles for choosing, or
 * skips the choice when there is only one. Confirmar asks the authorization service for the user's
 * right in the chosen company. If the right is accepted, it loads the configuration module and
 * navigates there, passing the company, its configuration and the authorization. Any failure shows
 * a dialog and closes the view. The user name is kept in a static field, so GerUsuarioLogado
 * returns the last user seen by any instance.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Modularity;
using Prism.Regions;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Usuarios.Models;
using Servidor.Infra.Services;

namespace Servidor.Modulo.Usuarios.ViewModels
{
    public class EmpresasFichaViewModel : NavigationBase
    {
        #region Construtor
        private readonly IModuleManager _moduleManager;
        private readonly IAutorizacaoAppService _autorizacaoAppService;
        private readonly IConfiguracaoServidorAppService _configuracaoServidorAppService;
        /// <summary>
        /// Static and shared by every instance, so each new navigation parameter overwrites it.
        /// </summary>
        private static string _nomeUsuario;
        private string _senha;
        public EmpresasFichaViewModel(IInstanciaService instanciaService, IModuleManager moduleManager) : base("")
        {
            _moduleManager = moduleManager;
            _autorizacaoAppService = instanciaService.RetornarInstancia<IAutorizacaoAppService>();
            _configuracaoServidorAppService = instanciaService.RetornarInstancia<IConfiguracaoServidorAppService>();
            ParametroInformado += OnParametroInformado;
            ConfirmarCommand = new DelegateCommand(Confirmar);
            // Hidden until the profiles are known, and it stays hidden when a single profile skips
            // the choice.
            MostrarView = Visibility.Hidden;
        }
        #endregion

        #region [ OnParametroInformado ]

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The key is the type name, which matches what UsuariosFichaViewModel sends. If the
            // entry is not an Autenticacao, the cast yields null and the next line throws.
            var autenticacao = navigationParameters[typeof(Autenticacao).Name] as Autenticacao;
            _nomeUsuario = autenticacao.NomeUsuario;
            _senha = autenticacao.Senha;
            ProcessarPerfisEmpresas(autenticacao);
        }

        private void ProcessarPerfisEmpresas(Autenticacao autenticacao)
        {
            PerfisEmpresas = new Lista<PerfilEmpresaDto>();
            PerfisEmpresas.Adicionar(autenticacao.PerfisEmpresas);
            // Confirmar reads ItemSelecionado, so a current item must be set before the
            // single-profile shortcut below.
            PerfisEmpresas.PosicionarNoPrimeiro();
            // With exactly one profile there is nothing to choose, so confirmation runs at once
            // and MostrarView never becomes Visible.
            if(PerfisEmpresas.Numero == 1)
            {
                Confirmar();
                return;
            }
            MostrarView = Visibility.Visible;
        }

        #endregion

        #region [ Confirmar ]

        /// <summary>
        /// Because this is async void, nothing can await it. Errors from the awaited service call
        /// are handled only by the catch below, which shows the message and closes the view.
        /// </summary>
        private async void Confirmar()
        {
            try
            {
                var idEmpresa = PerfisEmpresas.ItemSelecionado.Empresa.Id;
                var autorizacao = await _autorizacaoAppService.Autorizar(_nomeUsuario, _senha, 1, 31, idEmpresa);

                // Only right code 1 is accepted. Any other code becomes an exception, so it takes
                // the same dialog-and-close path as service errors.
                if (!autorizacao.Direito.Codigo.Equals(1))
                    throw new Exception("Usuário sem autorização para abrir as configurações");

                _moduleManager.LoadModule("ConfiguracaoModulo");
                var configuracaoServidorDto = _configuracaoServidorAppService.Obter(idEmpresa);
                Navegar("ConfiguracoesFichaView",
                                (NavigationResult result) =>
                                {
                                }, new NavigationParameters
                                {
                                    { "Empresa", PerfisEmpresas.ItemSelecionado.Empresa },
                                    { "Configuracao", configuracaoServidorDto },
                                    { "Autorizacao", autorizacao }
                                });
                // Reached only when every step above completed without throwing.
                BackupService.SetarUsuarioLogado(_nomeUsuario);
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
                FecharView();
            }
        }

        #endregion

        #region [ Propriedades ]

        public ICommand ConfirmarCommand { get; set; }

        public Visibility MostrarView
        {
            get { return GetProperty(() => MostrarView); }
            set { SetProperty(() => MostrarView, value); }
        }

        public Lista<PerfilEmpresaDto> PerfisEmpresas
        {
            get { return GetProperty(() => PerfisEmpresas); }
            set { SetProperty(() => PerfisEmpresas, value); }
        }

        #endregion

        /// <summary>
        /// Returns null until some instance has received parameters; after that it returns the most
        /// recent user name.
        /// </summary>
        public static string GerUsuarioLogado()
        {
            return _nomeUsuario;
        }

    }
}
