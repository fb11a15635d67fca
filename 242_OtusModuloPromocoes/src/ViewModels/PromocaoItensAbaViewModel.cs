/*
 * Tab wrapper that shows a view model, here the promotion's item list, under fixed title and
 * subtitle captions.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoItensAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PromocaoItensAbaViewModel(IViewModelDtoBase viewModel)
            : base("PROMOÇÃO ITENS", "Dados principais", viewModel)
        {
        }
    }
}
