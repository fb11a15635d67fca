/*
 * View model for one tab of the service invoice screen; it only passes a fixed title, subtitle and
 * the parent view model to AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoDadosGeraisAbaViewModel : AbaAuxiliarViewModelBase
    {
        public NotaFiscalServicoDadosGeraisAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelDtoBase viewModel) : base("INFORMAÇÕES GERAIS", "Dados de obra, evento e mais", viewModel)
        {
        }
    }
}
