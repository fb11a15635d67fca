/*
 * Configuration tab with a fixed title and subtitle whose content is the injected
 * ConfiguracaoViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class ConfiguracaoAbaViewModel : AbaViewModelBase
    {
        public ConfiguracaoAbaViewModel(ConfiguracaoViewModel viewModel)
            : base("CONFIGURAÇÃO POSTO", "Marca, Porta, IP...", viewModel)
        {
        }
    }
}
