/*
 * Loads sectors from the sector service and returns them converted by SetorProjection. No data is
 * cached, so each call fetches again.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Setores;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class SetorAppService : ISetorAppService
    {
        private readonly ISetorService _setorService;

        public SetorAppService(ISetorService setorService)
        {
            _setorService = setorService;
        }

        public async Task<IEnumerable<SetorConversao>> ObterListaSetores()
        {
            // The service call is awaited first, and the projection then runs synchronously on its
            // result.
            var setores = await _setorService.ObterListaSetores();

            return SetorProjection.ProjectListModelAsConversao(setores);
        }
    }
}
