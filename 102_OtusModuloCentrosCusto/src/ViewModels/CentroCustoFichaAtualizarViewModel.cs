/*
 * View model for the update form of a cost center; all behavior comes from the generic update-form
 * base, bound here to the cost-center DTO, its view model and the cost-center module service
 * contract.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CentrosCusto.ViewModels
{
    public class CentroCustoFichaAtualizarViewModel : FichaBaseAtualizar<CentroCustoDto, CentroCustoViewModel, ICentroCustoModuleService>
    {
        public CentroCustoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
