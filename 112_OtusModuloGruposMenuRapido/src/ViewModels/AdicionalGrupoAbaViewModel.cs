/*
 * Tab view model that passes its base class a fixed title, a fixed description and the view model
 * it receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class AdicionalGrupoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AdicionalGrupoAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelDtoBase viewModel)
            : base("Adicionais", "Vinculação de adicionais", viewModel)
        {
          
        }

    }
}
