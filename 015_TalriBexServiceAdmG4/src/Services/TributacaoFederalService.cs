/*
 * Builds the federal tax list from stock items obtained through IEstoqueService, not from a query
 * of its own. The list is built on the first call and kept in a field, so later calls on the same
 * instance return it without asking for stock again.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class TributacaoFederalService : ITributacaoFederalService
    {
        private readonly IEstoqueService _estoqueService;
        /// <summary>
        /// This field stays null until the first call and is not refreshed afterwards.
        /// </summary>
        private TributacaoFederalLista _tributacaoFederalLista;

        public TributacaoFederalService(IEstoqueService estoqueService)
        {
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais()
        {
            // This call must come before reading the field, because the field is still null on
            // first use.
            await CriarTributacoesFederais();

            return _tributacaoFederalLista.TributacoesFederais;
        }

        private async Task CriarTributacoesFederais()
        {
            // This guard stops later calls from fetching stock and rebuilding the list.
            if (_tributacaoFederalLista.IsNotNull())
                return;

            var estoques = await _estoqueService.ObterListaDeEstoques();

            _tributacaoFederalLista = new TributacaoFederalLista(estoques);
        }
    }
}
