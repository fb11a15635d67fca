/*
 * Update form for a SequenciaMovimentacaoDto. It closes the generic FichaBaseAtualizar over the
 * DTO, its view model and the module service contract.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    public class SequenciaMovimentacaoFichaAtualizarViewModel :
          FichaBaseAtualizar<SequenciaMovimentacaoDto, SequenciaMovimentacaoViewModel, ISequenciaMovimentacaoModuleService>
    {
        /// <summary>
        /// All update behaviour lives in the base class, which receives the injected IWService.
        /// </summary>
        public SequenciaMovimentacaoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
