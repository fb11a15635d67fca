/*
 * Auxiliary tab view model for the CT-e OS data that passes "Dados do CT-e OS" and "Serviço
 * prestado, quantidade", with the wrapped view model, to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class InformacoesConhecimentoTransporteOutrosServicosAbaViewModel: AbaAuxiliarViewModelBase
    {
        #region Construtores

        public InformacoesConhecimentoTransporteOutrosServicosAbaViewModel(IViewModelDtoBase viewModel)
            : base("Dados do CT-e OS", "Serviço prestado, quantidade", viewModel)
        {
        }
        #endregion Construtores
    }
}
