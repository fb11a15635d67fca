/*
 * Tab view model that passes the fixed strings "Carga" and "Tipo, informações", with the view
 * model it wraps, to AbaAuxiliarViewModelBase, adding nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class CargaAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores

        public CargaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Carga", "Tipo, informações", viewModel)
        {
        }
        #endregion Construtores
    }
}
