/*
 * Lists account movements in conversion form. The payment/receipt relations supplied at
 * construction are projected to models and passed to the account-movement service, and the models
 * it returns are projected back to conversion objects. No data is kept between calls beyond the
 * injected service and sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkDfe.Projections.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class MovimentoContaAppService : IMovimentoContaAppService
    {
        private readonly IMovimentoContaService _movimentoContaService;
        private readonly IEnumerable<PagamentoRecebimentoArquivoConversao> _pagamentosRecebimentosArquivo;

        public MovimentoContaAppService(IMovimentoContaService movimentoContaService, IEnumerable<PagamentoRecebimentoArquivoConversao> pagamentosRecebimentosArquivo)
        {
            _movimentoContaService = movimentoContaService;
            _pagamentosRecebimentosArquivo = pagamentosRecebimentosArquivo;
        }

        public async Task<IEnumerable<MovimentoContaConversao>> ObterListaDeMovimentosContas()
        {
            // The service receives the model form, not the injected conversion objects, and this
            // projection is redone on every call.
            var pagamentosRecebimentos = PagamentoRecebimentoProjection.ProjectRelacaoProdutoFornecedorListConversaoAsModel(_pagamentosRecebimentosArquivo);
            var movimentoContas = await _movimentoContaService.ObterListaDeMovimentosContas(pagamentosRecebimentos);

            return MovimentoContaProjection.ProjectListModelAsConversao(movimentoContas);
        }
    }
}
