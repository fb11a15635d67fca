/*
 * Declares an asynchronous call returning a TanqueConversao sequence; the default here returns an
 * empty one.
 */
using TalriBex.Framework.Models.Cadastros.Tanques;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITanqueAppService
    {
        Task<IEnumerable<TanqueConversao>> ObterListaDeTanques();
    }
}
