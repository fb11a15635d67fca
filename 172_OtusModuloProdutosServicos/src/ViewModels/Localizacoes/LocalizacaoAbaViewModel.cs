using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Localizacoes
{
    /// <summary>
    /// Main data tab of the location form, headed "LOCALIZAÇÃO".
    /// </summary>
    public class LocalizacaoAbaViewModel : AbaPrincipalViewModelBase
    {
        public LocalizacaoAbaViewModel(IViewModelPrincipal viewModel)
            : base("LOCALIZAÇÃO", "Dados principais", viewModel)
        {
        }
    }
}
