/*
 * Tab wrapper for the debit summary: hands its fixed title, subtitle and the wrapped content view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class DebitoCashbackAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DebitoCashbackAbaViewModel(IViewModelDtoBase viewModel)
            : base("DÉBITOS GERADOS", "Resumo dos débitos", viewModel)
        { }
    }
}
