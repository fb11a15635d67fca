/*
 * Fetches fiscal operation records from the injected service and maps the awaited result with
 * OperacaoFiscalProjection into OperacaoFiscalConversao objects; the constructor-supplied service
 * is the class's only state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.FrameworkG5.Projections.OperacoesFiscais;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        private readonly IOperacaoFiscalService _operacaoFiscalService;

        public OperacaoFiscalAppService(IOperacaoFiscalService operacaoFiscalService)
        {
            _operacaoFiscalService = operacaoFiscalService;
        }

        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            var operacoesFiscais = await _operacaoFiscalService.ObterListaDeOperacoesFiscais();

            // Each call repeats the service read because no result is kept, and a failed read
            // stops before this mapping.
            var operacoesFiscaisProjetadas = OperacaoFiscalProjection.ProjectListModelAsConversao(operacoesFiscais);

            return operacoesFiscaisProjetadas;
        }
    }
}
