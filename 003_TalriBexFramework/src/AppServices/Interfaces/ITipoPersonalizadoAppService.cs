/*
 * Declares an asynchronous call returning TipoPersonalizadoConversao items from
 * CamposPersonalizados; the default here returns none.
 */
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITipoPersonalizadoAppService
    {
        Task<IEnumerable<TipoPersonalizadoConversao>> ObterListaDeTiposPersonalizados();
    }
}
