/*
 * A "DETALHE" tab for promotion details that only passes two fixed strings and the hosting view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoDetalheScanntechAbaViewModel : AbaAuxiliarViewModelBase
    {
        public PromocaoDetalheScanntechAbaViewModel(IViewModelDtoBase viewModel)
                : base("DETALHE", "Detalhes da promoção", viewModel)
        {}
    }
}
