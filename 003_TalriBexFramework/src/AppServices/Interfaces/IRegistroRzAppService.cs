/*
 * Declares an asynchronous call returning a RegistroRzConversao sequence; the default here returns
 * an empty one.
 */
using TalriBex.Framework.Models.RegistrosRz;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IRegistroRzAppService
    {
        Task<IEnumerable<RegistroRzConversao>> ObterListaRegistrosRz();
    }
}
