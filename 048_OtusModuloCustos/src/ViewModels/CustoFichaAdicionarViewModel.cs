/*
 * Defines the add-cost screen. All load and save behaviour comes from FichaBaseAdicionar, typed
 * over CustoDto, CustoViewModel and the cost module service.
 */
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustoFichaAdicionarViewModel : FichaBaseAdicionar<CustoDto, CustoViewModel, ICustoModuleService>
    {
        public CustoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
