/*
 * Serves the state tax list by loading the stock records, deriving the state taxes from them, and
 * projecting the result into conversion objects.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Exceptions;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkNorronor.Projections;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.FrameworkNorronor.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;

        /// <summary>
        /// Both dependencies are stored as given, with no null checks here.
        /// </summary>
        public TributacaoEstadualAppService(IEstoqueService estoqueService, ITributacaoEstadualService tributacaoEstadualService)
        {
            _estoqueService = estoqueService;
            _tributacaoEstadualService = tributacaoEstadualService;
        }

        public async Task<System.Collections.Generic.IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            var estoques = await _estoqueService.ObterListaDeEstoques();
            // No await on the state tax service: it returns its list directly, built from the
            // stock records loaded just above.
            return TributacaoEstadualProjection.ProjectListModelAsConversao(_tributacaoEstadualService.ObterListaDeTributacoesEstaduais(estoques));
        }
    }
}
