/*
 * Fetches brand records from the injected service and maps them into MarcaConversao objects with
 * MarcaProjection, keeping only the service reference as state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class MarcaAppService : IMarcaAppService
    {
        private readonly IMarcaService _marcaService;

        public MarcaAppService(IMarcaService marcaService)
        {
            _marcaService = marcaService;
        }

        public async Task<IEnumerable<MarcaConversao>> ObterListaMarcas()
        {
            var marcas = await _marcaService.ObterListaMarcas();

            // Unlike the other services here, this calls ProjectModelAsConversao rather than
            // ProjectListModelAsConversao, yet it still receives the whole service result.
            var marcasProjetadas = MarcaProjection.ProjectModelAsConversao(marcas);

            return marcasProjetadas;
        }
    }
}
