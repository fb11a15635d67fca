/*
 * Wraps ConfiguracaoServidorViewModel as a tab, passing the base class two fixed label strings and
 * that view model.
 */
namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ConfiguracaoServidorAbaViewModel : AbaViewModelBase
    {
        public ConfiguracaoServidorAbaViewModel(ConfiguracaoServidorViewModel configuracaoServidorViewModel)
            : base("SERVIDOR", "IP e empresa", configuracaoServidorViewModel)
        {
        }
    }
}
