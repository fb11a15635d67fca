/*
 * Auxiliary tab for either remessa section, taking its title and subtitle from the wrapped view
 * model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class TributacaoIpiRemessaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TributacaoIpiRemessaAbaViewModel(TributacaoIpiRemessaViewModel viewModel)
            : base(viewModel.Titulo, viewModel.SubTitulo, viewModel)
        {
        }
    }
}
