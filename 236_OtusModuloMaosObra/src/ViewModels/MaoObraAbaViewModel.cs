/*
 * Main tab of the labour form, titled "Mão de obra" with subtitle "Dados principais", around the
 * given IViewModelPrincipal.
 */
namespace Otus.Modulo.MaosObra.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class MaoObraAbaViewModel : AbaPrincipalViewModelBase
    {
        public MaoObraAbaViewModel(IViewModelPrincipal viewModel) : base("Mão de obra", "Dados principais", viewModel)
        {
        }
    }
}
