/*
 * Exposes sale-price calculation indices in conversion form: the injected service's list is
 * awaited and then mapped by IndiceCalculoPrecoVendaProjection into
 * IndiceCalculoPrecoVendaConversao objects, with no state beyond that service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;
using TalriBex.FrameworkG5.Projections.IndicesCalculosPrecoVenda;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class IndiceCalculoPrecoDeVendaAppService : IIndiceCalculoPrecoDeVendaAppService
    {
        private readonly IIndiceCalculoPrecoDeVendaService _indiceCalculoPrecoDeVendaService;

        public IndiceCalculoPrecoDeVendaAppService(IIndiceCalculoPrecoDeVendaService indiceCalculoPrecoDeVendaService)
        {
            _indiceCalculoPrecoDeVendaService = indiceCalculoPrecoDeVendaService;
        }

        public async Task<IEnumerable<IndiceCalculoPrecoVendaConversao>> ObterListaDeIndicesCalculoPrecoDeVenda()
        {
            // The service call, ObterListaDeIndicesDeCalculoPrecoDeVenda, has an extra De that
            // this method's name lacks, so renames must target each interface separately.
            var indices = await _indiceCalculoPrecoDeVendaService.ObterListaDeIndicesDeCalculoPrecoDeVenda();

            var indicesProjetados = IndiceCalculoPrecoVendaProjection.ProjectListModelAsConversao(indices);

            return indicesProjetados;
        }
    }
}
