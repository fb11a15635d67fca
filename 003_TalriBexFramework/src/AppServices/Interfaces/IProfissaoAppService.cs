/*
 * Declares an asynchronous call returning a ProfissaoConversao sequence; the default here returns
 * an empty one.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IProfissaoAppService
    {
        Task<IEnumerable<ProfissaoConversao>> ObterListaDeProfissoes();
    }
}
