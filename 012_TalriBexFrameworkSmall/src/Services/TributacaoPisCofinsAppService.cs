/*
 * Application service that produces PIS/COFINS conversions from the federal tax records tied to
 * the current stock list.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkSmall.Projections;
using TalriBex.IxdeTor.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
{
    public class TributacaoPisCofinsAppService : ITributacaoPisCofinsAppService
    {
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoPisCofinsAppService(ITributacaoFederalService tributacaoFederalService, IEstoqueService estoqueService)
        {
            _tributacaoFederalService = tributacaoFederalService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoPisCofinsConversao>> ObterListaDeTributacoesPisCofins()
        {
            // Stock is loaded first because the federal tax query takes it as its argument.
            var estoque = await _estoqueService.ObterListaDeEstoques();

            var tributacoesPisCofins = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoque);

            // Only this projection differs from the IPI and federal services, which share the two
            // loading steps above.
            return tributacoesPisCofins.ProjectListPisCofinsModelAsConversao();
        }
    }
}
