/*
 * Application service that produces IPI conversions by loading federal tax records for the current
 * stock and projecting only their IPI part.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkSmall.Projections;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
{
    public class TributacaoIpiAppService : ITributacaoIpiAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoIpiAppService(ITributacaoFederalService tributacaoFederalService, IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoIpiConversao>> ObterListaDeTributacoesIpi()
        {
            var estoque = await _estoqueService.ObterListaDeEstoques();

            // Uses the same federal tax query as the federal and PIS/COFINS services, run again on
            // each call.
            var tributacoesIpi = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoque);

            // Removes duplicates by CST and rate on both sides and numbers the kept entries from
            // 1.
            return tributacoesIpi.ProjectListIpiModelAsConversao();
        }
    }
}
