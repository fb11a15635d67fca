/*
 * Supplies the account list for the app layer. It awaits IContaService.ObterContas and converts
 * the result to ContaConversao objects through ContaProjection, adding no filtering of its own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkSic.Projections;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class ContaAppService : IContaAppService
    {
        private readonly IContaService _contaService;

        public ContaAppService(IContaService contaService)
        {
            _contaService = contaService;
        }

        public async Task<IEnumerable<ContaConversao>> ObterListaDeContas()
        {
            var listaContas = await _contaService.ObterContas();

            return ContaProjection.ProjectListModelAsConversao(listaContas);
        }


    }
}
