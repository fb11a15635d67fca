/*
 * Builds the payment/receipt list by combining the people from the person service with the file
 * relations injected at construction. The relations are projected to models, both inputs go to the
 * payment/receipt service, and its result is projected back to conversion objects. The boleto
 * query uses none of this and returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkDfe.Projections.PagamentosRecebimentos;
using TalriBex.FrameworkDfe.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class PagamentoRecebimentoAppService : IPagamentoRecebimentoAppService
    {
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        private readonly IPessoaService _pessoaService;
        private readonly IEnumerable<PagamentoRecebimentoArquivoConversao> _pagamentosRecebimentosArquivo;

        public PagamentoRecebimentoAppService(IPagamentoRecebimentoService pagamentoRecebimentoService, IPessoaService pessoaService, IEnumerable<PagamentoRecebimentoArquivoConversao> pagamentosRecebimentosArquivo)
        {
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _pessoaService = pessoaService;
            _pagamentosRecebimentosArquivo = pagamentosRecebimentosArquivo;
        }

        public async Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            // People are fully awaited before the relations are projected, so both are ready when
            // the service call starts.
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var listaRelacoesPagamentoRecebimentoModel = PagamentoRecebimentoProjection.ProjectRelacaoProdutoFornecedorListConversaoAsModel(_pagamentosRecebimentosArquivo);
            // The projected relations are passed first and the people second, matching the
            // service's parameter order.
            var relacoes = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos(listaRelacoesPagamentoRecebimentoModel, pessoas);

            return PagamentoRecebimentoProjection.ProjectListModelAsConversao(relacoes);
        }

        public async Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            // Resolves at once to an empty sequence; no service is consulted.
            return await Task.FromResult(Enumerable.Empty<BoletoConversao>());
        }
    }
}
