/*
 * Add form view model for PlanoContaDto records: all behaviour comes from FichaBaseAdicionar,
 * closed over the DTO, PlanoContaViewModel and IPlanoContaModuleService, with the injected service
 * handed to the base.
 */
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanoContaFichaAdicionarViewModel : FichaBaseAdicionar<PlanoContaDto, PlanoContaViewModel, IPlanoContaModuleService>
    {
        public PlanoContaFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
