/*
 * Converts movimentações from the DFe service layer into the framework's conversion objects. For
 * an id range, it first gathers the lookup data the movement service needs: people, products and
 * services, product–supplier relations and payments/receipts, each awaited from its own service,
 * plus the CFOP relations injected at construction and projected to models. It then hands the
 * range and all lookups to the movement service in one call and projects the returned models back.
 * The highest-id query and the "com referências" query do not use these lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkDfe.Projections.Movimentacoes;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Objects.UnidadesMedidas;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class MovimentacaoAppService : IMovimentacaoAppService
    {
        private readonly IMovimentacaoService _movimentacaoService;
        private readonly IPessoaService _pessoaService;
        private readonly IProdutoServicoService _produtoServicoService;
        private readonly IRelacaoProdutoFornecedorService _relacaoProdutoFornecedorService;
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        /// <summary>
        /// Held in conversion form and projected to models again on each call to
        /// ObterListaDeMovimentacoesSemReferencias, not fetched from a service.
        /// </summary>
        private readonly IEnumerable<RelacaoCfopConversao> _relacoesCfop;

        public MovimentacaoAppService(IMovimentacaoService movimentacaoService, IPessoaService pessoaService, IProdutoServicoService produtoServicoService, IRelacaoProdutoFornecedorService relacaoProdutoFornecedorService, IPagamentoRecebimentoService pagamentoRecebimentoService, IEnumerable<RelacaoCfopConversao> relacoesCfop)
        {
            _movimentacaoService = movimentacaoService;
            _pessoaService = pessoaService;
            _produtoServicoService = produtoServicoService;
            _relacaoProdutoFornecedorService = relacaoProdutoFornecedorService;
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _relacoesCfop = relacoesCfop;
        }

        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            return await _movimentacaoService.ObterMaiorIdMovimentacaoDaBase();
        }

        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesSemReferencias(int idInicial, int idFinal)
        {
            // The lookups are awaited one after another, and none of these calls receives
            // idInicial or idFinal, so their cost does not depend on the width of the range.
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var produtosServicos = await _produtoServicoService.ObterListaDeProdutosEServicos();
            var relacaoProdutosFornecedor = await _relacaoProdutoFornecedorService.ObterListaRelacoesProdutoFornecedor();
            var relacaoCfops = RelacaoCfopProjection.ProjectRelacaoCfopListConversaoAsModel(_relacoesCfop);
            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos();
            // How idInicial and idFinal bound the query is decided inside the movement service;
            // this method only forwards them with the lookups.
            var movimentacoes = await _movimentacaoService.ObterListaDeMovimentacoes(idInicial, idFinal, pessoas, produtosServicos, relacaoProdutosFornecedor, relacaoCfops, pagamentosRecebimentos);

            return MovimentacaoProjection.ProjectListSemReferenciaModelAsConversao(movimentacoes);
        }

        public async Task<IEnumerable<MovimentacaoConversao>> ObterListaDeMovimentacoesComReferencias(int idInicial, int idFinal)
        {
            // No service is called here: any range yields an already completed task holding an
            // empty sequence.
            return await Task.FromResult(Enumerable.Empty<MovimentacaoConversao>());
        }
    }
}
