/*
 * Fetches the conta list from the service layer and converts it into ContaConversao models through
 * ContaProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class ContaAppService : IContaAppService
    {
        private readonly IContaService _contaService;

        public ContaAppService(IContaService contaService)
        {
            _contaService = contaService;
        }

        /// <summary>
        /// Each call queries the service anew; the list is projected only after it has been fully
        /// awaited.
        /// </summary>
        public async Task<IEnumerable<ContaConversao>> ObterListaDeContas()
        {
            var contas = await _contaService.ObterListaDeContas();

            return ContaProjection.ProjectListModelAsConversao(contas);
        }
    }
}
