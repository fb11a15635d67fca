/*
 * Loads units of measure for the relation set given at construction and projects them into a
 * single list container.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.FrameworkDbf.Projections;
using TalriBex.ServiceDbf.Services.Interfaces;

namespace TalriBex.FrameworkDbf.Services
{
    public class UnidadeMedidaAppService : IUnidadeMedidaAppService
    {
        private readonly IEnumerable<Relacao> _relacoes;
        private readonly IUnidadeMedidaService _unidadeMedidaService;

        public UnidadeMedidaAppService(IEnumerable<Relacao> relacoes,
                                       IUnidadeMedidaService unidadeMedidaService)
        {
            _relacoes = relacoes;
            _unidadeMedidaService = unidadeMedidaService;
        }

        public async Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida()
        {
            // Here the relations are passed to the unit service, while
            // ProdutoServicoEmpresaAppService calls the same service with no arguments, so the two
            // calls use different overloads.
            var unidadesDeMedida = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida(_relacoes);

            return UnidadeMedidaProjection.ProjectListModelAsConversao(unidadesDeMedida);
        }
    }
}
