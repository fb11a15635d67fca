/*
 * Declares an asynchronous lookup that returns a TipoRegimeTributario enum value for the emitente.
 */
using TalriBex.Framework.Models.Enums.Pessoa;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IEmitenteAppService
    {
        Task<TipoRegimeTributario> ObterRegimeTributarioEmitente();
    }
}
