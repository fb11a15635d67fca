/*
 * Wraps a DTO view model as an auxiliary tab titled "Produtos" with the subtitle "Dados que serão
 * sincronizados", handing the view model to the base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceProdutosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SincronizacaoEcommerceProdutosAbaViewModel(IViewModelDtoBase viewModel) : base("Produtos", "Dados que serão sincronizados", viewModel)
        {
        }
    }
}
