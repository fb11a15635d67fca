/*
 * Fetches the CFOP list from ICfopService and maps it through OperacaoFiscalProjection into
 * OperacaoFiscalConversao items, so callers of IOperacaoFiscalAppService receive converted records
 * instead of the service's own models.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections.OperacoesFiscais;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class OperacaoFiscalAppService : IOperacaoFiscalAppService
    {
        private readonly ICfopService _cfopService;

        public OperacaoFiscalAppService(ICfopService cfopService)
        {
            _cfopService = cfopService;
        }

        public async Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais()
        {
            // This is awaited before projecting, so the projection works on the finished list. Any
            // exception from the service reaches the caller unchanged.
            var cfops = await _cfopService.ObterListaDeCfops();
            return OperacaoFiscalProjection.ProjectListModelAsConversao(cfops);
        }
    }
}
