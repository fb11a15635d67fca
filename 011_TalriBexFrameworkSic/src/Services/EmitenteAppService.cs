/*
 * Reads the issuer record through IEmitenteService and exposes its tax regime as a
 * TipoRegimeTributario value.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.FrameworkSic.Services
{
    public class EmitenteAppService : IEmitenteAppService
    {
        private readonly IEmitenteService _emitenteService;

        public EmitenteAppService(IEmitenteService emitenteService)
        {
            _emitenteService = emitenteService;
        }

        public async Task<TipoRegimeTributario> ObterRegimeTributarioEmitente()
        {
            var emitente = await _emitenteService.ObterEmitente();

            // The cast does not check that Ljc_tipotribut matches a defined enum member, so an
            // undefined number passes through unchanged as an enum value.
            return (TipoRegimeTributario)emitente.Ljc_tipotribut;
        }
    }
}
