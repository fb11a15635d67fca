/*
 * Supplies movimentação records for conversion over an id range, either without or with
 * references, and also gives the highest id in the base. Each listing call first loads five
 * reference lists in full (pessoas, produtos/serviços, tributações federais, CFOPs and
 * pagamentos/recebimentos). It passes them with the range to the movimentação service and maps the
 * result with the matching MovimentacaoProjection method. The two listing paths differ only in the
 * service method and projection used.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using Framework.AppServices.Interfaces;
    using Framework.Models.Movimentacoes.Base;
    using Projections.Movimentacoes;
    using ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class MovimentacaoAppService : IMovimentacaoAppService
    {
        private readonly IMovimentacaoService _movimentacaoService;
        private readonly IPessoaService _pessoaService;
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        private readonly ICfopService _cfopService;

        public MovimentacaoAppService(IMovimentacaoService movimentacaoService, IPessoaService pessoaService, IEstoqueService estoqueService, ITributacaoFederalService tributacaoFederalService, IPagamentoRecebimentoService pagamentoRecebimentoService, ICfopService cfopService)
        {
            _movimentacaoService = movimentacaoService;
            _pessoaService = pessoaService;
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _cfopService = cfopService;
        }

        /// <summary>
        /// Returns the service's value unchanged; this class does not itself tie it to the
        /// idInicial and idFinal of the listing methods.
        /// </summary>
        public async Task<int> ObterMaiorIdMovimentacaoDaBase() => await _movimentacaoService.ObterMaiorIdMovimentacaoDaBase();

        /// <summary>
        /// The reference lists are loaded whole on every call, whatever the width of the range, and
        /// each await finishes before the next starts. Unlike in the grade services, they are
        /// passed on as they are, not as keyed lookups.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal)
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var produtosServicos = await _estoqueService.ObterListaProdutosServicos();
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var cfops = await _cfopService.ObterListaDeCfops();
            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos();

            var modelAdmMovimentacao = await _movimentacaoService.ObterListaDeMovimentacoesSemReferencias(idInicial, idFinal, pessoas, produtosServicos, tributacoesFederais, cfops, pagamentosRecebimentos);

            return MovimentacaoProjection.ProjectListSemReferenciaModelAsConversao(modelAdmMovimentacao);
        }

        /// <summary>
        /// The loading here is identical to the method above; only the service call and
        /// ProjectListComReferenciaModelAsConversao differ, so a change to the set of reference
        /// lists has to be made in both methods.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal)
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var produtosServicos = await _estoqueService.ObterListaProdutosServicos();
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var cfops = await _cfopService.ObterListaDeCfops();
            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos();

            var modelAdmMovimentacao = await _movimentacaoService.ObterListaDeMovimentacoesComReferencias(idInicial, idFinal, pessoas, produtosServicos, tributacoesFederais, cfops, pagamentosRecebimentos);

            return MovimentacaoProjection.ProjectListComReferenciaModelAsConversao(modelAdmMovimentacao);
        }
    }
}
