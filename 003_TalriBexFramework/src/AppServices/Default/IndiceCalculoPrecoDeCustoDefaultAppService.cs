/*
 * Implements IIndiceCalculoPrecoDeCustoAppService by yielding an empty
 * IndiceCalculoPrecoCustoConversao sequence on every call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoCusto;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;

namespace TalriBex.Framework.AppServices.Default
{
    public class IndiceCalculoPrecoDeCustoDefaultAppService : IIndiceCalculoPrecoDeCustoAppService
    {
        /// <summary>
        /// Being async and awaiting an already-completed task, the method runs to the end
        /// synchronously and returns its empty result without ever suspending.
        /// </summary>
        public async Task<IEnumerable<IndiceCalculoPrecoCustoConversao>> ObterListaDeIndicesCalculoPrecoDeCusto()
        {
            return await Task.FromResult(Enumerable.Empty<IndiceCalculoPrecoCustoConversao>());
        }
    }
}
