/*
 * Implements IPromocaoAppService with no data source: ObterListaPromocoes returns a finished task
 * whose result is an empty PromocaoConversao sequence, never null.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Promocoes;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class PromocaoDefaultAppService : IPromocaoAppService
    {
        public Task<IEnumerable<PromocaoConversao>> ObterListaPromocoes()
        {
            return Task.FromResult(Enumerable.Empty<PromocaoConversao>());
        }
    }
}
