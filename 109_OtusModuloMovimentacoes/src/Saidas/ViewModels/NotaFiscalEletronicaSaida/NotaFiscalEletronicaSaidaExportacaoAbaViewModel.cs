/*
 * Describes the export-data tab, passing a fixed heading, a short description and the wrapped view
 * model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaExportacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public NotaFiscalEletronicaSaidaExportacaoAbaViewModel(IViewModelDtoBase viewModel) : base("DADOS EXPORTAÇÃO",
            "Local embarque , outros...", viewModel)
        {
        }
    }
}
