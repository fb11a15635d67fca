/*
 * Loads payment-method records through the injected service and maps them with a static projection
 * into FormaPagamentoConversao objects. The read and the mapping run in sequence, so the mapping
 * always sees the fully awaited service result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class FormaPagamentoAppService : IFormaPagamentoAppService
    {
        private readonly IFormaPagamentoService _formaPagamentoService;

        public FormaPagamentoAppService(IFormaPagamentoService formaPagamentoService)
        {
            _formaPagamentoService = formaPagamentoService;
        }

        public async Task<IEnumerable<FormaPagamentoConversao>> ObterListaDeFormasPagamento()
        {
            var formasPagamento = await _formaPagamentoService.ObterListaDeFormasPagamento();

            // The projection is a static call, so no extra dependency has to be injected for the
            // mapping.
            var formasPagamentoProjetadas = FormaPagamentoProjection.ProjectListModelAsConversao(formasPagamento);

            return formasPagamentoProjetadas;
        }
    }
}
