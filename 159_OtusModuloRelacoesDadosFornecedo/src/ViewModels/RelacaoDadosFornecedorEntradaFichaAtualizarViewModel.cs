/*
 * Update form for a supplier-to-entry data relation; all behaviour comes from the generic base,
 * typed by the DTO, the item view model and the service contract. Only the service is injected.
 */
using MelriRa.Application.Main.Dto.Entradas.RelacoesDadosFornecedorEntrada;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.ViewModels
{
    public class RelacaoDadosFornecedorEntradaFichaAtualizarViewModel : FichaBaseAtualizar<RelacaoDadosFornecedorEntradaDto, RelacaoDadosFornecedorEntradaViewModel, IRelacaoDadosFornecedorEntradaModuleService>
    {
        public RelacaoDadosFornecedorEntradaFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
