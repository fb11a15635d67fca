/*
 * Produces the grade list for conversion. Reference lists are loaded, two of them are keyed as
 * lookups, the stock service builds the grade models from them, and GradeProjection maps those
 * models to GradeConversao. No state is kept between calls.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using Framework.AppServices.Interfaces;
    using Framework.Models.Cadastros.Grades;
    using Projections;
    using ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class GradeAppService : IGradeAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoFederalService _tributacaoFederalService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        private readonly IConfiguracaoService _configuracaoService;

        public GradeAppService(IEstoqueService estoqueService, ITributacaoFederalService tributacaoFederalService, IUnidadeMedidaService unidadeMedidaService, IConfiguracaoService configuracaoService)
        {
            _estoqueService = estoqueService;
            _tributacaoFederalService = tributacaoFederalService;
            _unidadeMedidaService = unidadeMedidaService;
            _configuracaoService = configuracaoService;
        }

        /// <summary>
        /// Each load is awaited before the next one starts, so the loads run in sequence.
        /// </summary>
        public async Task<IEnumerable<GradeConversao>> ObterListaDeGrades()
        {
            var tributacoesFederais = await _tributacaoFederalService.ObterListaDeTributacoesFederais();
            var unidadesMedidas = await _unidadeMedidaService.ObterListaDeUnidadesMedidas();
            var camposPersonalizados = await _configuracaoService.ObterListaCamposPersonalizados();

            // ToLookup groups duplicate keys together under one key, and a key with no entries
            // yields an empty sequence rather than an error.
            var modelAdmGrade = await _estoqueService.ObterListaGrades(tributacoesFederais.ToLookup(t => t.CodigoProdutoServico), unidadesMedidas.ToLookup(u => u.Und), camposPersonalizados);

            return GradeProjection.ProjectListModelAsConversao(modelAdmGrade);
        }
    }
}
