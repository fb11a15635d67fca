/*
 * Update form for an existing physical stock; all behavior comes from FichaBaseAtualizar, typed by
 * the stock DTO, its view model and the module service contract.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoqueFisicoFichaAtualizarViewModel : FichaBaseAtualizar<EstoqueFisicoDto, EstoqueFisicoViewModel, IEstoqueFisicoModuleService>
    {
        public EstoqueFisicoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
