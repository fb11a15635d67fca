/*
 * Exposes custom types by reading the custom field list from the configuration service and
 * projecting it into TipoPersonalizadoConversao items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using TalriBex.FrameworkAdmG4.Projections;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class TipoPersonalizadoAppService : ITipoPersonalizadoAppService
    {
        private readonly IConfiguracaoService _configuracaoService;

        public TipoPersonalizadoAppService(IConfiguracaoService configuracaoService)
        {
            _configuracaoService = configuracaoService;
        }

        public async Task<IEnumerable<TipoPersonalizadoConversao>> ObterListaDeTiposPersonalizados()
        {
            // The same ObterListaCamposPersonalizados call also feeds the person and product
            // loaders. Here its result is used directly, combined with no other data.
            var camposPersonalizados = await _configuracaoService.ObterListaCamposPersonalizados();
            return TipoPersonalizadoProjection.ProjectListModelAsConversao(camposPersonalizados);
        }
    }
}
