/*
 * Defines the update-cost screen. Editing and saving come from FichaBaseAtualizar, typed over
 * CustoDto, CustoViewModel and the cost module service.
 */
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustoFichaAtualizarViewModel : FichaBaseAtualizar<CustoDto, CustoViewModel, ICustoModuleService>
    {
        public CustoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
