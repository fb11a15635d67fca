/*
 * Builds the configuration form from two tabs, server settings and terminals. Each tab's inner
 * view model is exposed through a typed getter, which PainelConfiguracao reads when saving.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ConfiguracaoFormulario : Formulario
    {
        private readonly ConfiguracaoServidorAbaViewModel _configuracaoServidorAbaViewModel;
        private readonly TerminaisAbaViewModel _terminaisAbaViewModel;

        public ConfiguracaoFormulario(ConfiguracaoServidorAbaViewModel configuracaoServidorAbaViewModel, TerminaisAbaViewModel terminaisAbaViewModel)
        {
            _configuracaoServidorAbaViewModel = configuracaoServidorAbaViewModel;
            _terminaisAbaViewModel = terminaisAbaViewModel;
            AdicionarProjetarAbas(new IAbaViewModelBase[] { _configuracaoServidorAbaViewModel, _terminaisAbaViewModel });
        }

        public ConfiguracaoServidorViewModel ConfiguracaoServidorViewModel
        {
            // The as cast yields null if the tab holds another view model type, so a mismatch
            // gives callers null rather than an exception.
            get { return _configuracaoServidorAbaViewModel.ViewModel as ConfiguracaoServidorViewModel; }
        }

        public TerminaisViewModel TerminaisViewModel
        {
            get { return _terminaisAbaViewModel.ViewModel as TerminaisViewModel; }
        }
    }
}
