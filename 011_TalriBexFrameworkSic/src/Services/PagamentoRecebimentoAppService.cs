/*
 * Application service for payables and receivables. It loads people and accounts, hands both to
 * the payment service to build the records, and projects the result into JSON models. Requests for
 * boletos are answered with an empty list.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Objects.PagarReceber;
using TalriBex.ServicesSic.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSic.Services
{
    public class PagamentoRecebimentoAppService : IPagamentoRecebimentoAppService
    {
        private readonly IPagamentoRecebimentoService _pagamentoRecebimentoService;
        private readonly IPessoaService _pessoaService;
        private readonly IContaService _contaService;

        public PagamentoRecebimentoAppService(IPagamentoRecebimentoService pagamentoRecebimentoService, IPessoaService pessoaService, IContaService contaService)
        {
            _pagamentoRecebimentoService = pagamentoRecebimentoService;
            _pessoaService = pessoaService;
            _contaService = contaService;
        }

        /// <summary>
        /// Get List from Pagamento/Recebimento
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<PagamentoRecebimentoConversao>> ObterListaPagamentosRecebimentos()
        {
            // People and accounts are awaited one after the other, before the payment query,
            // because that query takes both as inputs.
            var pessoas = await _pessoaService.ObterPessoas();
            var contas = await _contaService.ObterContas();
            var pagamentosRecebimentos = await _pagamentoRecebimentoService.ObterListaDePagamentosRecebimentos(pessoas, contas);

            // The projection drops records whose conversion fails, so the count can be lower than
            // what the service returned.
            return pagamentosRecebimentos.ProjectListModelAsConversao();
        }

        /// <summary>
        /// Get List from Boleto
        /// </summary>
        /// <returns></returns>
        public Task<IEnumerable<BoletoConversao>> ObterListaBoletos()
        {
            // Returns an already completed task holding an empty sequence. No service is called.
            return Task.FromResult(Enumerable.Empty<BoletoConversao>());
        }
    }
}
