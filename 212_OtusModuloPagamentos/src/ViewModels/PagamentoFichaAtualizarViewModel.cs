/*
 * View model for the form that edits an existing payment. All behaviour comes from
 * FichaBaseAtualizar with the payment DTO, view model and service types, and it handles no
 * commission references.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Presentation.Mvvm.Windows.Properties;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentoFichaAtualizarViewModel : FichaBaseAtualizar<PagamentoDto, PagamentoViewModel, IPagamentoModuleService>
    {
        public PagamentoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
