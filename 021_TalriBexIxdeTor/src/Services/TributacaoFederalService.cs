/*
 * Produces TributacaoFederal entries from the Estoque list held by IEstoqueService, not from
 * Firebird directly. The TributacaoFederalLista is kept per instance. The parameterless overload
 * reads that kept list, so the overload taking estoques must have run first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.IxdeTor.Services
{
    public class TributacaoFederalService : ITributacaoFederalService
    {
        private readonly IEstoqueService _estoqueService;
        private TributacaoFederalLista _tributacaoFederalLista;

        public TributacaoFederalService(IEstoqueService estoqueService)
        {
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais()
        {
            return await Task.FromResult(_tributacaoFederalLista.TributacoesFederais);
        }

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais(IEnumerable<Estoque> estoques)
        {
            if (_tributacaoFederalLista.IsNotNull())
                return _tributacaoFederalLista.TributacoesFederais;

            // The stock comes from ObterListaDeEstoques. It is loaded on first use and already
            // filtered to rows that have a Descricao.
            var estoquesBase = await _estoqueService.ObterListaDeEstoques();

            _tributacaoFederalLista = new TributacaoFederalLista(estoquesBase);
            
            return _tributacaoFederalLista.TributacoesFederais;
        }
    }
}
