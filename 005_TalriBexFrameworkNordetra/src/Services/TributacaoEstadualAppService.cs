/*
 * Returns state taxes as conversion models: stock records are loaded first and handed to the tax
 * service, whose result is projected through TributacaoEstadualProjection, where each tax's
 * percentages are validated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkNordetra.Projections;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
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

        public async Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            var estoques = await _estoqueService.ObterListaDeEstoques();
            // The two calls run one after the other because the tax query takes the stock list as
            // its input.
            var tributacaoEstaduals = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais(estoques);
            return tributacaoEstaduals.ProjectListModelAsConversao();
        }
    }
}
