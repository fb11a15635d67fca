/*
 * Satisfies IFatorConversaoAppService by returning an empty FatorConversao sequence wrapped in a
 * finished task, so every call yields zero factors without blocking or touching any data source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.FatoresConversao;

namespace TalriBex.Framework.AppServices.Default
{
    public class FatorConversaoDefaultAppService : IFatorConversaoAppService
    {
        public Task<IEnumerable<FatorConversao>> ObterListaDeFatoresConversao()
        {
            return Task.FromResult(Enumerable.Empty<FatorConversao>());
        }
    }
}
