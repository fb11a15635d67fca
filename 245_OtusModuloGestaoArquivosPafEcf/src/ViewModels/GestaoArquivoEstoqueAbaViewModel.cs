/*
 * Tab descriptor that passes the title "Arquivo Estoque", a subtitle and the wrapped view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public class GestaoArquivoEstoqueAbaViewModel : AbaAuxiliarViewModelBase
    {
        public GestaoArquivoEstoqueAbaViewModel(IViewModelDtoBase viewModel) :
            base("Arquivo Estoque", "Processar arquivo do estoque", viewModel)
        { }
    }
}
