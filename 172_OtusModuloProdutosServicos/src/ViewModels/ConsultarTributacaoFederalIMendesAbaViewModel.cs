/*
 * Tab wrapper that shows a principal view model under the caption "TRIBUTAÇÃO FEDERAL", marked as
 * returned from IMendes.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarTributacaoFederalIMendesAbaViewModel : AbaPrincipalViewModelBase
    {
        public ConsultarTributacaoFederalIMendesAbaViewModel(IViewModelPrincipal viewModel) : base("TRIBUTAÇÃO FEDERAL", "Retornada da IMendes", viewModel) { }
    }
}
