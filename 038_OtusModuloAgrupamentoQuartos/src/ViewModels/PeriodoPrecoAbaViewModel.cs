/*
 * Defines an auxiliary view model with the fixed title "Períodos e preços" and its subtitle,
 * passing the parent view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class PeriodoPrecoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PeriodoPrecoAbaViewModel(IViewModelDtoBase viewModel) : base(
            "Períodos e preços",
            "Inclusão, exclusão, edição...",
            viewModel)
        { }
    }
}
