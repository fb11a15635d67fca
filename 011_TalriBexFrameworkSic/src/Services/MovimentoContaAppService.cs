/*
 * Produces the account-movement list for the app layer. It loads both the accounts and the
 * movements and hands the two lists together to MovimentoContaProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Objects.PagarReceber;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class MovimentoContaAppService : IMovimentoContaAppService
    {
        private readonly IMovimentoContaService _movimentoContaService;
        private readonly IContaService _contaService;

        public MovimentoContaAppService(IMovimentoContaService movimentoContaService, IContaService contaService)
        {
            _movimentoContaService = movimentoContaService;
            _contaService = contaService;
        }

        public async Task<IEnumerable<MovimentoContaConversao>> ObterListaDeMovimentosContas()
        {
            // The two loads run one after the other. The movements query starts only after the
            // accounts task completes, and a failure in the first load skips the second.
            var contas = await _contaService.ObterContas();

            var movimentoConta = await _movimentoContaService.ObterMovimentosConta();

            return MovimentoContaProjection.ProjectAsListModelConversao(movimentoConta, contas);
        }
    }
}
