/*
 * Declares an asynchronous call that returns a sequence of GrupoConversao items.
 */
using TalriBex.Framework.Models.Cadastros.Grupos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IGrupoAppService
    {
        Task<IEnumerable<GrupoConversao>> ObterListaDeGrupos();
    }
}
