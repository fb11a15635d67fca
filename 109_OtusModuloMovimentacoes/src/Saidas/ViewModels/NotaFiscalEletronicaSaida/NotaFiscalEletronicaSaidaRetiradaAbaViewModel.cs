/*
 * Describes the pickup-data tab, passing a fixed heading, a short description and the wrapped view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaRetiradaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public NotaFiscalEletronicaSaidaRetiradaAbaViewModel(IViewModelDtoBase viewModel) : base("DADOS RETIRADA",
            "Endereço, pessoa, telefone", viewModel)
        {
        }
    }
}
