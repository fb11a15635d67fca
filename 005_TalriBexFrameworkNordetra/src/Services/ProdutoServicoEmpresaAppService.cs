/*
 * Supplies product and service lists as conversion models. ObterListaProdutosServicosEmpresa loads
 * state taxes and units of measure first, because the stock service needs both to build its
 * product-service records, then projects those records; the components list is always empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkNordetra.Projections.ProdutosEServicosEmpresa;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.FrameworkNordetra.Services
{
    public class ProdutoServicoEmpresaAppService : IProdutoServicoEmpresaAppService
    {
        private readonly IEstoqueService _estoqueService;
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IUnidadeMedidaService _unidadeMedidaService;
        /// <summary>
        /// Holds the records from the latest ObterListaProdutosServicosEmpresa call; each call
        /// replaces it, and it starts empty.
        /// </summary>
        private IEnumerable<ProdutoServico> _produtosServicos = Enumerable.Empty<ProdutoServico>();

        public ProdutoServicoEmpresaAppService(IEstoqueService estoqueService, ITributacaoEstadualService tributacaoEstadualService, IUnidadeMedidaService unidadeMedidaService)
        {
            _estoqueService = estoqueService;
            _tributacaoEstadualService = tributacaoEstadualService;
            _unidadeMedidaService = unidadeMedidaService;
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaComponentesProdutosServicosEmpresa()
        {
            var retorno = new ProdutoServicoEmpresaListaConversao();
            // Components come back as a list object wrapping an empty sequence, in an already
            // completed task.
            retorno.AdicionarProdutosServicosEmpresa(Enumerable.Empty<ProdutoServicoEmpresaConversao>());
            return await Task.FromResult(retorno);
        }

        public async Task<ProdutoServicoEmpresaListaConversao> ObterListaProdutosServicosEmpresa()
        {
            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais();
            var unidadeMedidas = await _unidadeMedidaService.ObterListaDeUnidadesDeMedida();

            // Units are keyed by their unit code in a lookup, so duplicate codes are grouped
            // together rather than rejected.
            _produtosServicos = await _estoqueService.ObterListaDeProdutosServicos(tributacoesEstaduais, unidadeMedidas.ToLookup(u => u.Unidade));

            return await Task.FromResult(_produtosServicos.ProjectListModelAsConversao());
        }
    }
}
