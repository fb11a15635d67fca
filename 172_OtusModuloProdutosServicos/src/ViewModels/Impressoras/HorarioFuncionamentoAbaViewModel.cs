/*
 * A tab that wraps a view model under the labels "Horário operacional" and "Apps mobile", with no
 * logic of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class HorarioFuncionamentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public HorarioFuncionamentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Horário operacional", "Apps mobile", viewModel)
        {

        }
    }
}
