/*
 * Declares an asynchronous call that returns a sequence of KitConversao items.
 */
using TalriBex.Framework.Models.Cadastros.Kits;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IKitAppService
    {
        Task<IEnumerable<KitConversao>> ObterListaDeKits();
    }
}
