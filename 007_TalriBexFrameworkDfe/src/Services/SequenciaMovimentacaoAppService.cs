/*
 * Fetches the list of movement sequences from the sequence service and converts it with
 * MovimentacaoNumeracaoProjection into SequenciaMovimentacaoConversao items. The service result is
 * awaited before the projection runs, and the class keeps no state besides the injected service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkDfe.Projections.Movimentacoes;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class SequenciaMovimentacaoAppService : ISequenciaMovimentacaoAppService
    {
        private readonly ISequenciaMovimentacaoService _sequenciaMovimentacaoService;


        public SequenciaMovimentacaoAppService(ISequenciaMovimentacaoService sequenciaMovimentacaoService)
        {
            _sequenciaMovimentacaoService = sequenciaMovimentacaoService;
        }

        /// <summary>
        /// An exception from the service call surfaces through the returned task, and in that case
        /// the projection never runs.
        /// </summary>
        public async Task<IEnumerable<SequenciaMovimentacaoConversao>> ObterListaSequenciasMovimentacoes()
        {
            var sequenciasMovimentacoes = await _sequenciaMovimentacaoService.ObterListaDeSequenciasMovimentacoes();
            return MovimentacaoNumeracaoProjection.ProjectListModelAsConversao(sequenciasMovimentacoes);
        }
    }
}
