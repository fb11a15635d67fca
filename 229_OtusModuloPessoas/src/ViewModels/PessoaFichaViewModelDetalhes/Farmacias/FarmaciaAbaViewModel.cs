/*
 * Defines the pharmacy tab, giving AbaAuxiliarViewModelBase its fixed title, subtitle and the
 * wrapped view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Farmacias
{
    public class FarmaciaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public FarmaciaAbaViewModel(IViewModelDtoBase viewModel) : base("FARMÁCIA", "Farmácia popular e outros", viewModel)
        {
        }
    }
}
