/*
 * Tab wrapper that shows a principal view model under the caption "TRIBUTAÇÃO ESTADUAL", marked as
 * returned from IMendes.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarTributacaoEstadualIMendesAbaViewModel : AbaPrincipalViewModelBase
    {
        public ConsultarTributacaoEstadualIMendesAbaViewModel(IViewModelPrincipal viewModel) : base("TRIBUTAÇÃO ESTADUAL", "Retornada da IMendes", viewModel) { }
    }
}
