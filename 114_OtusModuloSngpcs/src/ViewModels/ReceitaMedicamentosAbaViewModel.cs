/*
 * Defines the "Medicamentos" auxiliary tab for a prescription, wrapping the given DTO view model;
 * behaviour comes from AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class ReceitaMedicamentosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ReceitaMedicamentosAbaViewModel(IViewModelDtoBase viewModel)
            : base("Medicamentos", "Medicamentos da receita", viewModel)
        {
        }
    }
}
