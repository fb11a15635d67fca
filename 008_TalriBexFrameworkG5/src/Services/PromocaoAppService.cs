/*
 * Loads promotions by calling ObterListaDeGrupos on the promotion service and converts the result
 * with PromocaoProjection. No state is held between calls.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Promocoes;
using TalriBex.FrameworkG5.Projections.Promocoes;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class PromocaoAppService : IPromocaoAppService
    {
        private readonly IPromocaoService _promocaoService;

        public PromocaoAppService(IPromocaoService promocaoService)
        {
            _promocaoService = promocaoService;
        }

        public async Task<IEnumerable<PromocaoConversao>> ObterListaPromocoes()
        {
            // The promotion list comes from ObterListaDeGrupos; this is the method the service
            // interface exposes for it.
            var promocoes = await _promocaoService.ObterListaDeGrupos();

            return PromocaoProjection.ProjectListModelAsConversao(promocoes);
        }
    }
}
