/*
 * Implements IPessoaAppService by returning an already-completed task holding an empty
 * PessoaConversao sequence, so every call yields zero records immediately.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Pessoas;

namespace TalriBex.Framework.AppServices.Default
{
    public class PessoaDefaultAppService : IPessoaAppService
    {
        public Task<IEnumerable<PessoaConversao>> ObterListaDePessoas()
        {
            return Task.FromResult(Enumerable.Empty<PessoaConversao>());
        }
    }
}
