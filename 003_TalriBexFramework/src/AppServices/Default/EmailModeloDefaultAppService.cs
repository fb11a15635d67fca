/*
 * Satisfies IEmailModeloAppService with an already-completed task carrying an empty
 * EmailModeloConversao sequence, so every call yields zero templates and never blocks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Configuracoes;

namespace TalriBex.Framework.AppServices.Default
{
    public class EmailModeloDefaultAppService : IEmailModeloAppService
    {
        public Task<IEnumerable<EmailModeloConversao>> ObterListaDeEmailModelos()
        {
            return Task.FromResult(Enumerable.Empty<EmailModeloConversao>());
        }
    }
}
