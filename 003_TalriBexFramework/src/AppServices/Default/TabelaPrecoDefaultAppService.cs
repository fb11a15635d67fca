/*
 * Implements ITabelaPrecoAppService with an empty result: awaiting ObterListaTabelasDePreco
 * completes at once and yields a TabelaDePrecoConversao sequence with zero elements.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TabelasDePrecos;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class TabelaPrecoDefaultAppService : ITabelaPrecoAppService
    {
        public Task<IEnumerable<TabelaDePrecoConversao>> ObterListaTabelasDePreco()
        {
            return Task.FromResult(Enumerable.Empty<TabelaDePrecoConversao>());
        }
    }
}
