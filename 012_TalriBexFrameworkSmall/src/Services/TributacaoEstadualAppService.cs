/*
 * Application service that produces state tax conversions: it loads the stock list, asks the state
 * tax service for the taxes of that stock, and projects them.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.FrameworkSmall.Projections;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoEstadualAppService(ITributacaoEstadualService tributacaoEstadualService, IEstoqueService estoqueService)
        {
            _tributacaoEstadualService = tributacaoEstadualService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<Framework.Models.Cadastros.TributacoesEstaduais.TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            // The stock list loaded here is the input of the next call, so the two awaits must run
            // in this order.
            var tributacoes = await _estoqueService.ObterListaDeEstoques();

            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais(tributacoes);

            // The projection returns a materialized list whose percentages are already validated.
            return tributacoesEstaduais.ProjectListModelAsConversao();
        }
    }
}
