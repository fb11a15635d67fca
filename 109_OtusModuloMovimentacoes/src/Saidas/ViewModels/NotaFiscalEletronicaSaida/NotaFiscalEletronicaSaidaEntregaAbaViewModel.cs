/*
 * View-model for the tab titled "DADOS ENTREGA", subtitled with address, person and phone, over
 * the given movement view-model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaEntregaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public NotaFiscalEletronicaSaidaEntregaAbaViewModel(IViewModelDtoBase viewModel)
            : base("DADOS ENTREGA", "Endereço, pessoa, telefone", viewModel)
        {
        }
    }
}
