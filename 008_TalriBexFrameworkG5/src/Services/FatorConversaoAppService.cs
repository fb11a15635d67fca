/*
 * Reads the list returned by the injected service and, once the read is awaited, passes it to a
 * static projection that maps it to FatorConversao results; the service reference set in the
 * constructor is the only state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.FatoresConversao;
using TalriBex.FrameworkG5.Projections.FatoresConversao;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class FatorConversaoAppService : IFatorConversaoAppService
    {
        /// <summary>
        /// Supplied by the constructor and never reassigned.
        /// </summary>
        private readonly IFatorConversaoService _fatorConversaoService;

        public FatorConversaoAppService(IFatorConversaoService fatorConversaoService)
        {
            _fatorConversaoService = fatorConversaoService;
        }

        public async Task<IEnumerable<FatorConversao>> ObterListaDeFatoresConversao()
        {
            var fatores = await _fatorConversaoService.ObterListaDeFatoresConversao();

            return FatorConversaoProjection.ProjectListModelAsConversao(fatores);
        }
    }
}
