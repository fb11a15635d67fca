/*
 * Declares a fetch of one UnidadeMedidaListaConversao wrapper; the default here completes it with
 * null.
 */
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IUnidadeMedidaAppService
    {
        Task<UnidadeMedidaListaConversao> ObterListaDeUnidadesDeMedida();
    }
}
