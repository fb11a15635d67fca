/*
 * Tab descriptor that passes the title "Listar arquivos", the subtitle "Últimos 100 arquivos" and
 * the wrapped view model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoListarArquivosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public GestaoArquivoListarArquivosAbaViewModel(IViewModelDtoBase viewModel) :
            base("Listar arquivos", "Últimos 100 arquivos", viewModel)
        { }
    }
}
