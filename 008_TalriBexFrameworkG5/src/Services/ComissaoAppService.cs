/*
 * Loads the comissao list from the service layer and converts it into ComissaoConversao models
 * through ComissaoProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class ComissaoAppService : IComissaoAppService
    {
        private readonly IComissaoService _comissaoService;

        public ComissaoAppService(IComissaoService comissaoService)
        {
            _comissaoService = comissaoService;
        }

        /// <summary>
        /// Nothing is cached, so every call queries the service again and reflects its current
        /// data.
        /// </summary>
        public async Task<IEnumerable<ComissaoConversao>> ObterListaDeComissoes()
        {
            var comissoes = await _comissaoService.ObterListaDeComissoes();

            return ComissaoProjection.ProjectListModelAsConversao(comissoes);
        }
    }
}
