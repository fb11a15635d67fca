/*
 * Defines the vehicles tab by passing a fixed title, the text "Placa, ANTT" and the supplied view
 * model to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Veiculos
{
    public class VeiculoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public VeiculoAbaViewModel(IViewModelDtoBase viewModel) : base("VEÍCULOS", "Placa, ANTT", viewModel) { }
    }
}
