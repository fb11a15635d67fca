/*
 * Defines the vehicle-set tab by passing a fixed title, the text "Descrição" and the supplied view
 * model to AbaAuxiliarViewModelBase, adding nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class ConjuntoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ConjuntoAbaViewModel(IViewModelDtoBase viewModel) : base("CONJUNTOS DE VEÍCULOS", "Descrição", viewModel) { }
    }
}
