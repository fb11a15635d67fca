/*
 * Loads the campos personalizados from the configuration service and passes them to the objeto
 * service, which builds the objeto models. ObjetoProjection then maps those models into
 * ObjetoConversao objects.
 */
namespace TalriBex.FrameworkAdmG4.Services
{
    using Framework.AppServices.Interfaces;
    using Framework.Models.Movimentacoes;
    using Projections.Movimentacoes;
    using ServiceAdmG4.Services.Interfaces;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class ObjetoAppService : IObjetoAppService
    {
        private readonly IObjetoService _objetoService;
        private readonly IConfiguracaoService _configuracaoService;

        public ObjetoAppService(IObjetoService objetoService, IConfiguracaoService configuracaoService)
        {
            _objetoService = objetoService;
            _configuracaoService = configuracaoService;
        }

        public async Task<IEnumerable<ObjetoConversao>> ObterListaDeObjetos()
        {
            // The campos personalizados must be fetched first because the objeto service takes
            // them as input, so the two calls run in sequence.
            var camposPersonalizados = await _configuracaoService.ObterListaCamposPersonalizados();

            var modelAdmObjeto = await _objetoService.ObterListaDeObjetos(camposPersonalizados);

            return ObjetoProjection.ProjectListModelAsConversao(modelAdmObjeto);
        }
    }
}
