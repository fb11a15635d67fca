/*
 * Drives the micro-terminal screen. It holds the panel selector, starts on the initial panel, and
 * offers commands to open the configuration, save it, or go back. Each command's can-execute test
 * reads which panel is selected, so exactly one of the open-configuration and back commands is
 * enabled. When the main window closes, it stops the initial panel's services and disposes the
 * notification service.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Notificacao.Services;
    using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    public class MicroTerminalServiceViewModel : UpdateViewBindableBase
    {
        private readonly INotificacaoService _notificacaoService;
        public SeletorMicroTerminal SeletorMicroTerminal { get; set; }

        public MicroTerminalServiceViewModel(SeletorMicroTerminal seletorMicroTerminal, INotificacaoService notificacaoService)
        {
            _notificacaoService = notificacaoService;
            SeletorMicroTerminal = seletorMicroTerminal;
            // Selecting the initial panel here sets Painel before any can-execute test reads it.
            SeletorMicroTerminal.Selecionar<PainelInicial>();

            ConfiguracaoCommand = new DelegateCommand(AbrirConfiguracoes, PodeAbrirConfiguracoes);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            VoltarCommand = new DelegateCommand(Voltar, PodeVoltar);

            Application.Current.MainWindow.Closing += MainWindowOnClosing;
        }

        private void MainWindowOnClosing(object sender, CancelEventArgs e)
        {
            // Unsubscribes first so this cleanup runs at most once, even if Closing is raised
            // again after another handler cancels the close.
            Application.Current.MainWindow.Closing -= MainWindowOnClosing;
            SeletorMicroTerminal.Get<PainelInicial>().PararServicos();
            _notificacaoService.Dispose();
        }

        #region ConfiguracaoCommand

        public ICommand ConfiguracaoCommand { get; set; }

        private bool PodeAbrirConfiguracoes()
        {
            return SeletorMicroTerminal.Painel.Is<PainelInicial>();
        }

        private void AbrirConfiguracoes()
        {
            SeletorMicroTerminal.Selecionar<PainelConfiguracao>();
        }

        #endregion

        #region GravarCommand

        public ICommand GravarCommand { get; set; }

        private bool PodeGravar()
        {
            // Saving needs the configuration panel to be shown and its form to report itself
            // valid.
            return SeletorMicroTerminal.Painel.Is<PainelConfiguracao>() && SeletorMicroTerminal.Get<PainelConfiguracao>().Formulario.Valido;
        }

        private void Gravar()
        {
            SeletorMicroTerminal.Get<PainelConfiguracao>().Gravar();
            SeletorMicroTerminal.Selecionar<PainelInicial>();
        }

        #endregion

        #region Voltar

        public ICommand VoltarCommand { get; set; }

        private bool PodeVoltar()
        {
            return !SeletorMicroTerminal.Painel.Is<PainelInicial>();
        }

        private void Voltar()
        {
            SeletorMicroTerminal.Selecionar<PainelInicial>();
        }

        #endregion
    }
}
