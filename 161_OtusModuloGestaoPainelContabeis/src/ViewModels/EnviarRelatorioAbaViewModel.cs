/*
 * Tab wrapper that gives the report upload view model a fixed title and subtitle through the
 * shared tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoPainelContabeis.ViewModels
{
    public class EnviarRelatorioAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EnviarRelatorioAbaViewModel(IViewModelDtoBase viewModel) : base("RELATÓRIOS", "Envio de relatórios", viewModel) { }
    }
}
