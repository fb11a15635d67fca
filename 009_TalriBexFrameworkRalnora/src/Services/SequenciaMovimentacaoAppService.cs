/*
 * Fetches the movement sequences from the underlying service and returns them converted by the
 * extension in the Movimentacoes projections namespace. No filtering or ordering is applied here.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class SequenciaMovimentacaoAppService: ISequenciaMovimentacaoAppService
    {
        private readonly ISequenciaMovimentacaoService _sequenciaMovimentacaoService;

        public SequenciaMovimentacaoAppService(ISequenciaMovimentacaoService sequenciaMovimentacaoService)
        {
            _sequenciaMovimentacaoService = sequenciaMovimentacaoService;
        }

        /// <summary>
        /// The service call is awaited before projecting, so a failing fetch propagates its
        /// exception and nothing is projected.
        /// </summary>
        public async Task<IEnumerable<SequenciaMovimentacaoConversao>> ObterListaSequenciasMovimentacoes()
        {
            var sequenciasMovimentacao = await _sequenciaMovimentacaoService.ObterListaDeSequenciasMovimentacoes();

            return sequenciasMovimentacao.ProjectListModelAsConversao();
        }
    }
}
