/*
 * Builds the budget form from a header tab and an items tab that share one DTO. SetarService
 * passes the service to the items view model and loads the cost simulator into it asynchronously.
 */
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class OrcamentoIndustriaFormulario : FormularioEntity<OrcamentoIndustriaDto>
    {
        private readonly ItensViewModel _itensViewModel;
        
        public OrcamentoIndustriaFormulario(OrcamentoIndustriaDto dto) : base(dto)
        {
            // Kept in a field so the service and the cost simulator can be passed to it later.
            _itensViewModel = new ItensViewModel(Dto);
                
            AdicionarProjetarAbas(
                new OrcamentoIndustriaAbaViewModel(new OrcamentoIndustriaViewModel(Dto)),
                new ItensAbaViewModel(_itensViewModel)
                );
        }
        
        public void SetarService(IWService service)
        {
            ObterParametrosSimuladorCusto(service);
        }
        
        private void ObterParametrosSimuladorCusto(IWService service)
        {
            // With no service nothing is passed on and no simulator is requested.
            if (HelperObject.IsNull(service))
            {
                return;
            }
            
            _itensViewModel.SetarService(service);
            
            // The simulator arrives asynchronously, so items created before the result is set are
            // built without it.
            service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo.ISimuladorCustoModuleService, System.Threading.Tasks.Task<MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto.SimuladorCustoDto>>(x => x.Obter(false))
                .ContinueWith(task =>
                {
                    // A failed request shows the error and leaves the simulator unset.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }
                    
                    _itensViewModel.SetarSimuladorCustoDto(task.Result);
                });
        }
    }
}
