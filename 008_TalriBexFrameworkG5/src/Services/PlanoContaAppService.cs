/*
 * Loads the chart of accounts from PlanoDeContaService and returns it converted by
 * PlanoContaProjection. No result is kept between calls.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkG5.Projections.PagamentosRecebimentos;
using TalriBex.ServiceG5.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class PlanoContaAppService : IPlanoContaAppService
    {
        /// <summary>
        /// This field is typed as the concrete PlanoDeContaService rather than an interface, so
        /// whoever constructs this class must supply that exact class.
        /// </summary>
        private readonly PlanoDeContaService _planoDeContaService;

        public PlanoContaAppService(PlanoDeContaService planoDeContaService)
        {
            _planoDeContaService = planoDeContaService;
        }

        public async Task<IEnumerable<PlanoContaConversao>> ObterListaDePlanoDeContas()
        {
            var listaPlanosDeConta = await _planoDeContaService.ObterListaDePlanosDeContas();

            return PlanoContaProjection.ProjectListModelAsConversao(listaPlanosDeConta);
        }
    }
}
