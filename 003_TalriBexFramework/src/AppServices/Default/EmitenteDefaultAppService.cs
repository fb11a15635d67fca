/*
 * Reports the Emitente regime as TipoRegimeTributario.NaoInformado through an already-completed
 * task, the same value on every call without any lookup.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.AppServices.Default
{
    public class EmitenteDefaultAppService : IEmitenteAppService
    {
        public Task<TipoRegimeTributario> ObterRegimeTributarioEmitente()
        {
            return Task.FromResult(TipoRegimeTributario.NaoInformado);
        }
    }
}
