/*
 * Fetches payments and receivables from the service layer, keeps the entries returned by the
 * projection's validation step, and converts them using the financial interest and penalty
 * settings read from configuration. It also caches the boletos attached to the validated entries.
 * ObterListaBoletos later projects that cache, so the two methods share state and must be called
 * in that order on the same instance.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.Boletos;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.FrameworkG5.Projections.Configuracoes;

namespace TalriBex.FrameworkG5.Services
{
    public class PagamentoRecebimentoAppService : IPagamentoRecebimentoAppService
    {
        private readonly IConfiguracaoService _configuracaoService;
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        /// <summary>
        /// Written only by ObterListaPagamentosRecebimentos. Until that method runs, this field is
        /// null and ObterListaBoletos passes null to the projection.
        /// </summary>
        private IEnumerable<Boleto> _boletos;

        public PagamentoRecebimentoAppService(
            IPagamentoRecebimentoService pagamentoRecebimentoService,
            IConfiguracaoService configuracaoService)
        {
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _configuracaoService = configuracaoService;
        }

        public async Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            var pagamentoRecebimento = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos();

            var pagamentosRecebimentosValidos = PagamentoRecebimentoProjection.ObterListaPagamentosRecebimentosValidada(pagamentoRecebimento);

            // ToList materializes the list immediately, so the cache holds only the non-null
            // boletos from this call's validated entries and is replaced on each call.
            _boletos = pagamentosRecebimentosValidos
                .Where(p => p.Boleto != null)
                .Select(p => p.Boleto)
                .ToList();

            var configuracaoModel = await _configuracaoService.ObterListaDeConfiguracoes();
            var configuracoes = ConfiguracaoProjection.ProjectModelAsConversao(configuracaoModel);

            // The grace days, penalty percentage, interest percentage and interest calculation
            // type all come from the Financeiro section of the converted configuration.
            return PagamentoRecebimentoProjection.ProjectListModelAsConversao(
                pagamentosRecebimentosValidos,
                configuracoes.Financeiro.DiasCarenciaJuroMulta,
                configuracoes.Financeiro.PercentualMulta,
                configuracoes.Financeiro.PercentualJuro,
                configuracoes.Financeiro.TipoCalculoJuro);
        }

        public async Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            // Nothing is fetched here; the cached boletos are converted on a thread-pool task.
            return await Task.Factory.StartNew(() =>
                BoletoProjection.ProjectListModelAsConversao(_boletos));
        }
    }
}
