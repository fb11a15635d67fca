/*
 * Auxiliary tab titled "SERIAIS CADASTRADOS" for the given view model. The base class receives the
 * title, "Seriais" and the view model, and does all the work.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SeriaisCadastradosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SeriaisCadastradosAbaViewModel(IViewModelDtoBase viewModel) : base("SERIAIS CADASTRADOS", "Seriais", viewModel)
        {
        }
    }
}
