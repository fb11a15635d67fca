/*
 * Fetches the label configurations from the service layer and converts them into
 * EtiquetaConfiguracaoConversao models through EtiquetaConfiguracaoProjection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Etiquetas;
using TalriBex.FrameworkG5.Projections.Etiquetas;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class EtiquetaConfiguracaoAppService : IEtiquetaConfiguracaoAppService
    {
        private readonly IEtiquetaConfiguracaoService _etiquetaConfiguracaoService;

        public EtiquetaConfiguracaoAppService(IEtiquetaConfiguracaoService etiquetaConfiguracaoService)
        {
            _etiquetaConfiguracaoService = etiquetaConfiguracaoService;
        }

        /// <summary>
        /// Unlike ConfiguracaoAppService, nothing is cached here, so each call reflects the
        /// service's current data; the list is awaited in full before projection.
        /// </summary>
        public async Task<IEnumerable<EtiquetaConfiguracaoConversao>> ObterListaDeEtiquetas()
        {
            var etiquetas = await _etiquetaConfiguracaoService.ObterListaEtiquetas();

            return EtiquetaConfiguracaoProjection.ProjectListModelAsConversao(etiquetas);
        }
    }
}
