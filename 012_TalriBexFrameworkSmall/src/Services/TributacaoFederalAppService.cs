/*
 * Application service that produces federal tax conversions from the stock list. It loads the
 * stock, fetches the federal taxes for it, and the projection removes repeated IPI and PIS/COFINS
 * pairs.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkSmall.Projections;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
{
    public class TributacaoFederalAppService : ITributacaoFederalAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoFederalAppService(ITributacaoFederalService tributacaoFederalService, IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoFederalConversao>> ObterListaDeTributacoesFederais()
        {
            var estoque = await _estoqueService.ObterListaDeEstoques();

            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoque);

            // The projection also sets sequence Ids on the loaded records, and each repeat takes
            // the Id of its first match.
            return tributacoesFederais.ProjectListModelAsConversao();
        }
    }
}
