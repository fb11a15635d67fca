/*
 * Auxiliary tab of the movement form, titled "MOVIMENTAÇÕES" with the caption "Movimentações de
 * entrada". It only passes these texts and the wrapped view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ItensGrid;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Util;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcMovimentacoesAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MovimentacaoCtrcMovimentacoesAbaViewModel(IViewModelDtoBase viewModel)
            : base("MOVIMENTAÇÕES", "Movimentações de entrada", viewModel)
        {
        }
    }
}
