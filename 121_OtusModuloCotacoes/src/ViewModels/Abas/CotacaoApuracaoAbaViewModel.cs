/*
 * Tab view model for the evaluation step; it passes the heading "APURAÇÃO" and the caption
 * "Apontar vencedor" to AbaAuxiliarViewModelBase along with the wrapped view model.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cotacoes.ViewModels.Abas
{
    public class CotacaoApuracaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CotacaoApuracaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("APURAÇÃO", "Apontar vencedor", viewModel)
        { }
    }
}
