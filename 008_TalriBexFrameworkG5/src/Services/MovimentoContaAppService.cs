/*
 * Retrieves account movement records through the injected service and returns them mapped by
 * MovimentoContaProjection into MovimentoContaConversao objects, awaiting the read before the
 * mapping runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class MovimentoContaAppService : IMovimentoContaAppService
    {
        private readonly IMovimentoContaService _movimentoContaService;

        public MovimentoContaAppService(IMovimentoContaService movimentoContaService)
        {
            _movimentoContaService = movimentoContaService;
        }

        public async Task<IEnumerable<MovimentoContaConversao>> ObterListaDeMovimentosContas()
        {
            var movimentosContas = await _movimentoContaService.ObterListaDeMovimentosContas();

            // Nothing is cached between calls, so each call reads the service again, and a service
            // failure surfaces as a faulted task before this mapping.
            var movimentosContasProjetados = MovimentoContaProjection.ProjectListModelAsConversao(movimentosContas);

            return movimentosContasProjetados;
        }
    }
}
