/*
 * Retrieves Inutilizacao records via the injected service and maps them through
 * InutilizacaoProjection into InutilizacaoConversao objects; the read is awaited before the
 * mapping, so the projection gets the complete result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class InutilizacaoAppService : IInutilizacaoAppService
    {
        private readonly IInutilizacaoService _inutilizacaoService;

        public InutilizacaoAppService(IInutilizacaoService inutilizacaoService)
        {
            _inutilizacaoService = inutilizacaoService;
        }

        public async Task<IEnumerable<InutilizacaoConversao>> ObterListaDeInutilizacoes()
        {
            // The service method is ObterListaInutilizacoes, without the De that this method's
            // name carries.
            var inutilizacoes = await _inutilizacaoService.ObterListaInutilizacoes();

            var inutilizacoesProjetadas = InutilizacaoProjection.ProjectListModelAsConversao(inutilizacoes);

            return inutilizacoesProjetadas;
        }
    }
}
