using TalriBex.Framework.Models.Cadastros.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    /// <summary>
    /// Reads the source's people for migration.
    /// </summary>
    public interface IPessoaAppService
    {
        Task<IEnumerable<PessoaConversao>> ObterListaDePessoas();
    }
}
