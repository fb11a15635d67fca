/*
 * Tab descriptor that passes the fixed title "Consultar pendências", a subtitle and the wrapped
 * view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoConsultaPendenciasAbaViewModel : AbaAuxiliarViewModelBase
    {
        public GestaoArquivoConsultaPendenciasAbaViewModel(IViewModelDtoBase viewModel) :
            base("Consultar pendências", "Consulta dos arquivos", viewModel)
        { }
    }
}
