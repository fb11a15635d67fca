/*
 * Builds federal tax entries from the stock list of IEstoqueService and keeps them for reuse. The
 * overload that takes estoques must run first, because the parameterless one reads
 * _tributacaoFederalLista directly and fails while it is still null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
using TalriBex.ServicesNorronor.Services.Interfaces;

namespace TalriBex.ServicesNorronor.Services
{
    public class TributacaoFederalService : ITributacaoFederalService
    {
        private readonly IEstoqueService _estoqueService;
        private TributacaoFederalLista _tributacaoFederalLista;

        public TributacaoFederalService(IEstoqueService estoqueService) => _estoqueService = estoqueService;

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais() =>
            await Task.FromResult(_tributacaoFederalLista.TributacoesFederais);

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais(IEnumerable<TEstoque> estoques)
        {
            if (_tributacaoFederalLista.IsNotNull())
                return _tributacaoFederalLista.TributacoesFederais;

            // Stocks come from the estoque service, whose own cache means no new query once it has
            // loaded rows.
            var estoquesDoservice = await _estoqueService.ObterListaDeEstoques();
            _tributacaoFederalLista = new TributacaoFederalLista(estoquesDoservice);

            return _tributacaoFederalLista.TributacoesFederais;
        }
    }
}
