/*
 * Retrieves movement sequences from ISequenciaMovimentacaoService and maps them into
 * SequenciaMovimentacaoConversao items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Services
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
            var movimentacaoNumeracoes = await _sequenciaMovimentacaoService.ObterListaDeSequenciasMovimentacoes();
            // The mapping goes through MovimentacaoNumeracaoProjection, whose name differs from
            // this service's. Nothing is filtered here, so every record the service returns is
            // passed on.
            return MovimentacaoNumeracaoProjection.ProjectListModelAsConversao(movimentacaoNumeracoes);
        }
    }
}
