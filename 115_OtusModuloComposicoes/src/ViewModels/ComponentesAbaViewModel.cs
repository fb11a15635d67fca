/*
 * Auxiliary tab for the components of a composition: it passes a fixed title, a subtitle and the
 * wrapped view model to the base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComponentesAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ComponentesAbaViewModel(IViewModelDtoBase viewModel) : base("Componentes", "Produtos, quantidade e custo", viewModel)
        {

        }
    }
}
