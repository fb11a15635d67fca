/*
 * Tab wrapper that shows ConfiguracaoViewModel under a fixed SAT/MFE configuration title and
 * subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{    
    public class ConfiguracaoAbaViewModel : AbaViewModelBase
    {
        public ConfiguracaoAbaViewModel(ConfiguracaoViewModel viewModel) : base("CONFIGURAÇÃO SAT/MFE",  "Marca, código de ativação", viewModel) {}
    }
}
