/*
 * Fetches the bico list from the service layer and turns it into BicoConversao models through
 * BicoProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Bicos;
using TalriBex.FrameworkG5.Projections.Bicos;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class BicoAppService : IBicoAppService
    {
        private readonly IBicoService _bicoService;

        public BicoAppService(IBicoService bicoService)
        {
            _bicoService = bicoService;
        }

        /// <summary>
        /// The whole list is awaited before projection runs, so the projection gets the complete
        /// result in a single call.
        /// </summary>
        public async Task<IEnumerable<BicoConversao>> ObterListaDeBicos()
        {
            var bicos = await _bicoService.ObterListaDeBicos();

            return BicoProjection.ProjectListModelAsConversao(bicos);
        }
    }
}
