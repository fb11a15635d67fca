/*
 * Loads movement sequences from the service layer and converts them through
 * MovimentacaoNumeracaoProjection. Nothing is stored between calls, so each request reads the
 * current sequences.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class SequenciaMovimentacaoAppService : ISequenciaMovimentacaoAppService
    {
        private readonly ISequenciaMovimentacaoService _sequenciaMovimentacaoService;

        public SequenciaMovimentacaoAppService(ISequenciaMovimentacaoService sequenciaMovimentacaoService)
        {
            _sequenciaMovimentacaoService = sequenciaMovimentacaoService;
        }

        public async Task<IEnumerable<SequenciaMovimentacaoConversao>> ObterListaSequenciasMovimentacoes()
        {
            var listaMovimentacoesNumeracao = await _sequenciaMovimentacaoService.ObterListaDeSequenciasMovimentacoes();

            // The conversion uses MovimentacaoNumeracaoProjection, whose name differs from this
            // service's; results are still returned as SequenciaMovimentacaoConversao items.
            return MovimentacaoNumeracaoProjection.ProjectListModelAsConversao(listaMovimentacoesNumeracao);
        }
    }
}
