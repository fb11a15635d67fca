/*
 * Declares the medicines auxiliary tab, passing its fixed title, hint text and the wrapped view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    public class MedicamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MedicamentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("MEDICAMENTOS", "Código Abc Farma, fórmula...", viewModel) {}
    }
}
