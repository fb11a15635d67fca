/*
 * Gives the goals tab its fixed title "Metas" and description, and hands the wrapped view model to
 * the auxiliary tab base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class MetaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MetaAbaViewModel(IViewModelDtoBase viewModel) : base("Metas", "Controle de metas", viewModel) { }
    }
}
