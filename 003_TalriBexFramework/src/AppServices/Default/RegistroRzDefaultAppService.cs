/*
 * Implements IRegistroRzAppService with a fixed answer: ObterListaRegistrosRz yields a completed
 * task wrapping an empty sequence, so loops over the result run zero times.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.RegistrosRz;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class RegistroRzDefaultAppService : IRegistroRzAppService
    {
        public Task<IEnumerable<RegistroRzConversao>> ObterListaRegistrosRz()
        {
            return Task.FromResult(Enumerable.Empty<RegistroRzConversao>());
        }
    }
}
