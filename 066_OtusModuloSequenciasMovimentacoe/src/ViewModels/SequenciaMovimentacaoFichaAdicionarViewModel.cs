/*
 * Add form for a SequenciaMovimentacaoDto. It closes the generic FichaBaseAdicionar over the DTO,
 * its view model and the module service contract.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    public class SequenciaMovimentacaoFichaAdicionarViewModel :
           FichaBaseAdicionar<SequenciaMovimentacaoDto, SequenciaMovimentacaoViewModel, ISequenciaMovimentacaoModuleService>
    {
        /// <summary>
        /// All add behaviour lives in the base class, which receives the injected IWService.
        /// </summary>
        public SequenciaMovimentacaoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
