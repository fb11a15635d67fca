/*
 * Declares an asynchronous call returning a ReceitaConversao sequence from Snpgcs; the default
 * here returns an empty one.
 */
using TalriBex.Framework.Models.Snpgcs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IReceitaAppService
    {
        Task<IEnumerable<ReceitaConversao>> ObterListaDeReceitas();
    }
}
