/*
 * Awaits the Objeto list from the injected service and hands it to ObjetoProjection, returning the
 * resulting ObjetoConversao objects; the service given to the constructor is the only state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class ObjetoAppService : IObjetoAppService
    {
        private readonly IObjetoService _objetoService;

        public ObjetoAppService(IObjetoService objetoService)
        {
            _objetoService = objetoService;
        }

        public async Task<IEnumerable<ObjetoConversao>> ObterListaDeObjetos()
        {
            var objetos = await _objetoService.ObterListaDeObjetos();

            // The mapping is static, so the class needs no further dependency.
            var objetosProjetados = ObjetoProjection.ProjectListModelAsConversao(objetos);

            return objetosProjetados;
        }
    }
}
