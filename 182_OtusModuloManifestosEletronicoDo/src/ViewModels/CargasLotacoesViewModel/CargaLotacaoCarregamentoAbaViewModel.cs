/*
 * Principal tab for the Carregamento part of a full-load cargo form, with the fixed title "Carga
 * de lotação" and caption "Informações do carregamento" around the given principal view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.CargasLotacoesViewModel
{
    /// <summary>
    /// Aba para carga de lotacao
    /// </summary>
    public class CargaLotacaoCarregamentoAbaViewModel : AbaPrincipalViewModelBase
    {
        public CargaLotacaoCarregamentoAbaViewModel(IViewModelPrincipal viewModel)
            : base("Carga de lotação", "Informações do carregamento", viewModel)
        {
        }
    }
}
