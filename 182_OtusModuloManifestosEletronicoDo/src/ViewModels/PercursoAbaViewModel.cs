/*
 * Auxiliary tab titled "Percurso", listing the federation units the route passes through, bound to
 * the given view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class PercursoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PercursoAbaViewModel(IViewModelDtoBase viewModel) :
            base("Percurso", "Unidades da Federação do percurso", viewModel)
        {
        }
    }
}
