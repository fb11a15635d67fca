/*
 * Reads the emitente from the service layer and returns only its tax-regime code as a
 * TipoRegimeTributario.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class EmitenteAppService : IEmitenteAppService
    {
        private readonly IEmitenteService _emitenteService;

        public EmitenteAppService(IEmitenteService emitenteService)
        {
            _emitenteService = emitenteService;
        }

        /// <summary>
        /// The emitente is fetched again on every call; a null emitente makes the property read
        /// throw NullReferenceException.
        /// </summary>
        public async Task<TipoRegimeTributario> ObterRegimeTributarioEmitente()
        {
            var emitente = await _emitenteService.ObterEmitente();

            return emitente.CodigoDoRegimeTributario;
        }
    }
}
