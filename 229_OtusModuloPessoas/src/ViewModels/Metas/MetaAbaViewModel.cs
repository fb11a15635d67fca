/*
 * Presents an IViewModelPrincipal as the main tab titled "METAS MENSAIS", with the subtitle "Dados
 * principais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.Metas
{
    public class MetaAbaViewModel : AbaPrincipalViewModelBase
    {
        public MetaAbaViewModel(IViewModelPrincipal viewModel) : base("METAS MENSAIS", "Dados principais", viewModel)
        {

        }
    }
}
