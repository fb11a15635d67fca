/*
 * Serves the federal tax list: stock records are loaded first and passed to the federal tax
 * service, and its result is projected into conversion objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Exceptions;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.FrameworkNorronor.Projections;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.FrameworkNorronor.Services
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
            var estoques = await _estoqueService.ObterListaDeEstoques();
            // This call passes the stock list, whereas the product list build calls the federal
            // service with no arguments; it must follow the stock load because it needs that
            // result.
            var tributacaoFederal = await _tributacaoFederalService.ObterListaDeTributacoesFederais(estoques);           
            return TributacaoFederalProjection.ProjectListModelAsConversao(tributacaoFederal);
        }
    }
}
