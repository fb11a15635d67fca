/*
 * Declares one asynchronous query that returns a single list wrapper of measurement-unit
 * conversion data, not a sequence.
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
