/*
 * Declares an auxiliary tab view model that passes the fixed texts "Consultas" and "Inclusão,
 * exclusão, edição..." plus the caller's view model to its base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class ConsultaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConsultaAbaViewModel(IViewModelDtoBase viewModel) : base("Consultas", "Inclusão, exclusão, edição...", viewModel) { }
    }
}
