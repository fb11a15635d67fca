/*
 * Asks the injected service for the printer list and converts the awaited result through
 * ImpressoraProjection into ImpressoraConversao objects; the class only connects the service given
 * to its constructor to that static mapping.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Impressoras;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class ImpressoraAppService : IImpressoraAppService
    {
        private readonly IImpressoraService _impressoraService;

        public ImpressoraAppService(IImpressoraService impressoraService)
        {
            _impressoraService = impressoraService;
        }

        public async Task<IEnumerable<ImpressoraConversao>> ObterListaDeImpressoras()
        {
            var impressoras = await _impressoraService.ObterListaDeImpressoras();

            // The mapped sequence goes back to the caller unchanged.
            var impressorasProjetadas = ImpressoraProjection.ProjectListModelAsConversao(impressoras);

            return impressorasProjetadas;
        }
    }
}
