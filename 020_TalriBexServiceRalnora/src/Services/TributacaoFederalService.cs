/*
 * Derives federal-tax records from stock items alone, without any database query, and keeps them
 * in the instance. Once a non-empty set exists, later calls return it even if they pass different
 * estoques. The parameterless overload only returns the stored set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Services.Interfaces;

namespace TalriBex.ServiceRalnora.Services
{
    public class TributacaoFederalService : ITributacaoFederalService
    {
        private IEnumerable<TributacaoFederal> _tributacoesFederais = Enumerable.Empty<TributacaoFederal>();

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais()
        {
            return await Task.FromResult(_tributacoesFederais);
        }

        public async Task<IEnumerable<TributacaoFederal>> ObterListaDeTributacoesFederais(IEnumerable<Estoque> estoques)
        {
            // The cache check is made before estoques is used, so a new argument has no effect
            // once the records are built.
            if(_tributacoesFederais.Any())
                return _tributacoesFederais;

            var tributacaoFederalLista = new TributacaoFederalLista(estoques);

            _tributacoesFederais = tributacaoFederalLista.TributacoesFederais;

            return await Task.FromResult(_tributacoesFederais);
        }
    }
}
