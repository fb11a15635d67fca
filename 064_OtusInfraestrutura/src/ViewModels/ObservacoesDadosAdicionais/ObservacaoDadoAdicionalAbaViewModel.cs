/*
 * Tab used by ObservacaoDadoAdicionalFormulario; it only passes two fixed captions and the wrapped
 * main view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    internal class ObservacaoDadoAdicionalAbaViewModel : AbaPrincipalViewModelBase
    {
        public ObservacaoDadoAdicionalAbaViewModel(IViewModelPrincipal viewModel)
            : base("OBSERVAÇÃO", "Dados adicionais pré definidos", viewModel)
        {
        }
    }
}
