/*
 * Main tab titled "SERIAIS" for a principal view model. Its behaviour all comes from
 * AbaPrincipalViewModelBase, which receives the title, "Seriais" and the view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SerialAbaViewModel : AbaPrincipalViewModelBase
    {
        public SerialAbaViewModel(IViewModelPrincipal viewModel) : base("SERIAIS", "Seriais", viewModel)
        {
        }
    }
}
