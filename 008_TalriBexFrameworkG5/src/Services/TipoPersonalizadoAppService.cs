/*
 * Loads custom types from the service layer and returns them converted by
 * TipoPersonalizadoProjection. No state beyond the injected service is kept, so every call reads
 * fresh data.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkG5.Services
{
    public class TipoPersonalizadoAppService : ITipoPersonalizadoAppService
    {
        private readonly ITipoPersonalizadoService _tipoPersonalizadoService;

        public TipoPersonalizadoAppService(ITipoPersonalizadoService tipoPersonalizadoService)
        {
            _tipoPersonalizadoService = tipoPersonalizadoService;
        }
        
        public async Task<IEnumerable<TipoPersonalizadoConversao>> ObterListaDeTiposPersonalizados()
        {
            var tiposPersonalizados = await _tipoPersonalizadoService.ObterListaTiposPersonalizados();

            // The service result is handed directly to the projection, with no filtering or
            // ordering applied here.
            return TipoPersonalizadoProjection.ProjectListModelAsConversao(tiposPersonalizados);
        }
    }
}
