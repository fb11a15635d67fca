/*
 * Builds the converted list of payments and receivables from three injected services, and also
 * exposes an empty boleto list. ObterListaPagamentosRecebimentos awaits the configuration, then
 * the person list, then the payment and receivable records built from those persons. The
 * projection receives those records together with two financial settings read from the
 * configuration.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections.PagamentosRecebimentos;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class PagamentoRecebimentoAppService : IPagamentoRecebimentoAppService
    {
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        private readonly IPessoaService _pessoaService;
        private readonly IConfiguracaoService _configuracaoService;

        public PagamentoRecebimentoAppService(IPagamentoRecebimentoService pagamentoRecebimentoService,
                                              IPessoaService pessoaService,
                                              IConfiguracaoService configuracaoService)
        {
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _pessoaService = pessoaService;
            _configuracaoService = configuracaoService;
        }

        public async Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            // The configuration is loaded first because its Financeiro_JurosRec and
            // Financeiro_Juros_Simples values are passed to the projection at the end.
            var configuracao = await _configuracaoService.ObterConfiguracao();
            var pessoas = await _pessoaService.ObterListaDePessoas();
            // This call takes the person list from the line above, so the calls run one after
            // another rather than in parallel.
            var pagarReceberes = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos(pessoas);
            return PagamentoRecebimentoProjection.ProjectListModelAsConversao(
                pagarReceberes,
                configuracao.Financeiro_JurosRec,
                configuracao.Financeiro_Juros_Simples);
        }

        public Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            // Returns an already-completed task holding an empty sequence, without calling any
            // injected service.
            return Task.FromResult(Enumerable.Empty<BoletoConversao>());
        }
    }
}
