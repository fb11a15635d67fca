/*
 * Passes the fixed texts "Predefinições" and "Vinculação de observações" and the given view model
 * to AbaAuxiliarViewModelBase, adding nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class PredefinicaoGrupoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PredefinicaoGrupoAbaViewModel(IViewModelDtoBase viewModel) : base("Predefinições", "Vinculação de observações", viewModel)
        {
        }
    }
}
