/*
 * Produces the grade row and column list for conversion, following the same path as the grade
 * list. The tributações federais, unidades de medida and campos personalizados are loaded, and two
 * of them are keyed as lookups. The stock service builds the row and column models, and
 * LinhaColunaGradeProjection maps them to LinhaColunaConversao.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TalriBex.Framework.AppServices.Interfaces;
    using TalriBex.Framework.Models.Cadastros.Grades;
    using TalriBex.FrameworkAdmG4.Projections.GradeLinhasColunas;
    using TalriBex.ServiceAdmG4.Services.Interfaces;

    public class LinhaColunaGradeAppService : ILinhaColunaGradeAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IConfiguracaoService _configuracaoService;

        public LinhaColunaGradeAppService(IEstoqueService estoqueService, ITributacaoFederalService tributacaoFederalService, IUnidadeMedidaService unidadeMedidaService, IConfiguracaoService configuracaoService)
        {
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _unidadeMedidaService = unidadeMedidaService;
            _configuracaoService = configuracaoService;
        }

        /// <summary>
        /// The three reference loads are awaited one by one, so none overlaps another, and all
        /// three run on every call.
        /// </summary>
        public async Task<IEnumerable<LinhaColunaConversao>> ObterListaLinhasColunas()
        {
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var unidadesMedidas = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();
            var camposPersonalizados = await _configuracaoService.ObterListaCamposPersonalizados();

            // The keys are CodigoProdutoServico and Und. ToLookup groups repeated keys together
            // and returns an empty sequence for a key that has no entry.
            var modelageLinhasColunas = await _estoqueService.ObterListaLinhasColunas(tributacoesFederais.ToLookup(t => t.CodigoProdutoServico), unidadesMedidas.ToLookup(u => u.Und), camposPersonalizados);

            return LinhaColunaGradeProjection.ProjectListModelAsConversao(modelageLinhasColunas);
        }
    }
}
