/*
 * Main tab view model that hands the strings "CT-e" and "Dados gerais" and an IViewModelPrincipal
 * to AbaPrincipalViewModelBase, where the auxiliary tabs wrap an IViewModelDtoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ConhecimentoTransporteEletronicoAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Construtores

        public ConhecimentoTransporteEletronicoAbaViewModel(IViewModelPrincipal viewModel)
            : base("CT-e", "Dados gerais", viewModel)
        {
        }
        #endregion Construtores
    }
}
