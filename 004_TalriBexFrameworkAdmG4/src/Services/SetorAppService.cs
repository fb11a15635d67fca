/*
 * Reads the sector list from ISetorService and returns it as SetorConversao items through
 * SetorProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Setores;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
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
            // The whole list is awaited and then handed to the projection unfiltered. Any service
            // exception propagates to the caller.
            var setores = await _setorService.ObterListaDeSetores();
            return SetorProjection.ProjectListModelAsConversao(setores);
        }
    }
}
