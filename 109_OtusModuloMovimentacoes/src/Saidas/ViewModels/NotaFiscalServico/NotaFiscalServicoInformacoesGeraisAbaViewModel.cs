/*
 * Wraps a referenced-movements view model as an auxiliary tab. It passes the fixed captions
 * "Informações gerais" and "Movimentações referenciadas" to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoInformacoesGeraisAbaViewModel : AbaAuxiliarViewModelBase
    {
        public NotaFiscalServicoInformacoesGeraisAbaViewModel(IViewModelDtoBase viewModel)
            : base("Informações gerais", "Movimentações referenciadas", viewModel)
        {
        }
    }
}
