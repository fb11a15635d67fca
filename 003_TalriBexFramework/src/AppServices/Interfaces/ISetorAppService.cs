/*
 * Declares an asynchronous call returning a SetorConversao sequence; the default here returns an
 * empty one.
 */
using TalriBex.Framework.Models.Cadastros.Setores;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ISetorAppService
    {
        Task<IEnumerable<SetorConversao>> ObterListaSetores();
    }
}
