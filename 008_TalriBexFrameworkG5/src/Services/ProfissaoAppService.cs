/*
 * Loads professions from the profession service and returns them converted by ProfissaoProjection.
 * Nothing is cached, so each call fetches again.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class ProfissaoAppService : IProfissaoAppService
    {
        private readonly IProfissaoService _profissaoService;

        public ProfissaoAppService(IProfissaoService profissaoService)
        {
            _profissaoService = profissaoService;
        }

        public async Task<IEnumerable<ProfissaoConversao>> ObterListaDeProfissoes()
        {
            // The service result is passed straight to the projection without filtering or
            // validation.
            var profissoes = await _profissaoService.ObterListaDeProfissoes();

            return ProfissaoProjection.ProjectListModelAsConversao(profissoes);
        }
    }
}
