/*
 * Loads prescriptions from the prescription service and converts them for the caller. Nothing is
 * cached between calls.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Snpgcs;
using TalriBex.FrameworkG5.Projections.Sngpcs;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class ReceitaAppService : IReceitaAppService
    {
        private readonly IReceitaService _receitaService;

        public ReceitaAppService(IReceitaService receitaService)
        {
            _receitaService = receitaService;
        }

        public async Task<IEnumerable<ReceitaConversao>> ObterListaDeReceitas()
        {
            var receitas = await _receitaService.ObterListaReceitas();

            // ProjectModelAsConversao is the projection used here, applied to the whole list, and
            // its result is the method's return value.
            return ReceitaProjection.ProjectModelAsConversao(receitas);
        }
    }
}
