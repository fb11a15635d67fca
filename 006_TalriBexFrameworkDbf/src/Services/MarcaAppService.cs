/*
 * Lists brands by asking MarcaService for the brand records under the injected Relacao collection,
 * then projecting them into MarcaConversao models through MarcaProjection.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.FrameworkDbf.Projections;
using TalriBex.ServiceDbf.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkDbf.Services
{
    public class MarcaAppService : IMarcaAppService
    {
        private readonly IEnumerable<Relacao> _relacoes;
        private readonly MarcaService _marcaService;
        public MarcaAppService(IEnumerable<Relacao> relacoes, MarcaService marcaService)
        {
            _relacoes = relacoes;
            _marcaService = marcaService;
        }

        public async Task<IEnumerable<MarcaConversao>> ObterListaMarcas()
        {
            // The same Relacao collection captured at construction is passed on every call. The
            // projection runs only after the service's task completes.
            var marcas = await _marcaService.ObterListaDeMarcas(_relacoes);

            return MarcaProjection.ProjectListModelAsConversao(marcas);
        }
    }
}
