/*
 * Serves movement lists for an id range in two shapes, without and with references, converted into
 * the shared conversion model. Both list methods first load the full lists of people, products and
 * services, payments/receipts and federal taxation. They then pass those lists with the range to
 * the movement service and project what it returns. The highest stored movement id comes straight
 * from the movement service and can be used to choose the range bounds.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class MovimentacaoAppService : IMovimentacaoAppService
    {
        private readonly IMovimentacaoService _movimentacaoService;
        private readonly IPessoaService _pessoaService;
        private readonly IEstoqueService _estoqueService;
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        private readonly ITributacaoFederalService _tributacaoFederalService;

        /// <summary>
        /// All five dependencies are stored without checks, so a null one fails only when a method
        /// that uses it runs.
        /// </summary>
        public MovimentacaoAppService(IMovimentacaoService movimentacaoService,
                                      IPessoaService pessoaService,
                                      IEstoqueService estoqueService,
                                      IPagamentoRecebimentoService pagamentoRecebimentoService,
                                      ITributacaoFederalService tributacaoFederalService)
        {
            _movimentacaoService = movimentacaoService;
            _pessoaService = pessoaService;
            _estoqueService = estoqueService;
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _tributacaoFederalService = tributacaoFederalService;
        }

        /// <summary>
        /// The movement service's value is returned unchanged, with no offset or adjustment added
        /// here.
        /// </summary>
        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            return await _movimentacaoService.ObterMaiorIdMovimentacaoDaBase();
        }

        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal)
        {
            // The four reference lists are loaded one after another, each awaited before the next
            // starts. They are read in full whatever idInicial and idFinal are.
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var produtosEServicos = await _estoqueService.ObterListaDeProdutosServicos();
            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos();
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            // The argument order differs from the fetch order: federal taxation is passed before
            // payments/receipts.
            var listaMovimentacao = await _movimentacaoService.ObterListaDeMovimentacoesSemReferencias(idInicial, idFinal, pessoas, produtosEServicos, tributacoesFederais, pagamentosRecebimentos);
            return MovimentacaoProjection.ProjectListSemReferenciaModelAsConversao(listaMovimentacao);
        }

        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal)
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var produtosEServicos = await _estoqueService.ObterListaDeProdutosServicos();
            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos();
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var listaMovimentacao = await _movimentacaoService.ObterListaDeMovimentacoesComReferencias(idInicial, idFinal, pessoas, produtosEServicos, tributacoesFederais, pagamentosRecebimentos);
            // Only the service method and the projection differ from the method above; the inputs
            // and the order of loading are the same.
            return MovimentacaoProjection.ProjectListComReferenciaModelAsConversao(listaMovimentacao);
        }
    }
}
