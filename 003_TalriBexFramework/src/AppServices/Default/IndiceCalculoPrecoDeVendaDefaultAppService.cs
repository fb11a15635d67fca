/*
 * Implements IIndiceCalculoPrecoDeVendaAppService by yielding an empty
 * IndiceCalculoPrecoVendaConversao sequence on every call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.IndicesCalculosPrecoVenda;

namespace TalriBex.Framework.AppServices.Default
{
    public class IndiceCalculoPrecoDeVendaDefaultAppService : IIndiceCalculoPrecoDeVendaAppService
    {
        /// <summary>
        /// The awaited task is already complete, so this async method finishes synchronously and
        /// returns the empty sequence.
        /// </summary>
        public async Task<IEnumerable<IndiceCalculoPrecoVendaConversao>> ObterListaDeIndicesCalculoPrecoDeVenda()
        {
            return await Task.FromResult(Enumerable.Empty<IndiceCalculoPrecoVendaConversao>());
        }
    }
}
