/*
 * Declares an asynchronous call that returns a sequence of MarcaConversao items.
 */
using TalriBex.Framework.Models.Cadastros.Marcas;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IMarcaAppService
    {
        Task<IEnumerable<MarcaConversao>> ObterListaMarcas();
    }
}
