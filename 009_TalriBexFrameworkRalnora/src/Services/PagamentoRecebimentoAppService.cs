/*
 * Supplies payments/receipts and bank slips in the conversion model. The payment list loads
 * people, the chart of accounts and cost centres, passes them to the payment/receipt service, and
 * projects its result. The slip list consults no service.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkRalnora.Projections.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class PagamentoRecebimentoAppService : IPagamentoRecebimentoAppService
    {
        private readonly IPessoaService _pessoaService;
        private readonly IPlanoContaService _planoContaService;
        private readonly ICentroCustoService _centroCustoService;
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;

        public PagamentoRecebimentoAppService(IPagamentoRecebimentoService pagamentoRecebimentoService,
                                              IPessoaService pessoaService,
                                              IPlanoContaService planoContaService,
                                              ICentroCustoService centroCustoService)
        {
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _pessoaService = pessoaService;
            _planoContaService = planoContaService;
            _centroCustoService = centroCustoService;
        }

        public async Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            // The three reference lists are awaited in turn. They reach the service in the order
            // people, cost centres, chart of accounts, which is not the order they are fetched in.
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var planoContas = await _planoContaService.ObterListaDePlanosContas();
            var centroCustos = await _centroCustoService.ObterListaDeCentrosDeCusto();
            var lista = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos(pessoas, centroCustos, planoContas);
            return PagamentoRecebimentoProjection.ProjectListModelAsConversao(lista);
        }

        public Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            // Gives a completed task holding an empty, non-null sequence, so callers can enumerate
            // it without a null check.
            return Task.FromResult(Enumerable.Empty<BoletoConversao>());
        }
    }
}
