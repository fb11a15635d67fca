/*
 * Builds payment and receipt entries in three steps. It loads people and chart-of-accounts data,
 * passes both to IPagamentoRecebimentoService as inputs, and projects the result to
 * PagamentoRecebimentoConversao. Boleto listing returns nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkNordetra.Projections.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
{
    public class PagamentoRecebimentoAppService : IPagamentoRecebimentoAppService
    {
        private readonly IPessoaService _pessoaService;
        private readonly IPlanoContaService _planoContaService;
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;

        public PagamentoRecebimentoAppService(IPessoaService pessoaService,
            IPlanoContaService planoContaService,
            IPagamentoRecebimentoService pagamentoRecebimentoService)
        {
            _pessoaService = pessoaService;
            _planoContaService = planoContaService;
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
        }

        /// <summary>
        /// The two lookups are awaited one after the other, not in parallel. Both lists must be
        /// complete before the payment service is called, because they are its arguments.
        /// </summary>
        public async Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            var pessoas = await _pessoaService.ObterListaDePessoas();
            var planoContas = await _planoContaService.ObterListaDePlanosContas();

            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos(pessoas, planoContas);
            
            return PagamentoRecebimentoProjection.ProjectListModelAsConversao(pagamentosRecebimentos); 
        }

        /// <summary>
        /// Always yields an empty sequence in an already-completed task, without calling any
        /// service.
        /// </summary>
        public Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            return Task.FromResult(Enumerable.Empty<BoletoConversao>());
        }
    }
}
