/*
 * Auxiliary tab view model that passes "Percurso" and "Início, fim e UFs", with the wrapped view
 * model, to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class PercursoAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public PercursoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Percurso", "Início, fim e UFs", viewModel)
        {
        }
        #endregion Construtores
    }
}
