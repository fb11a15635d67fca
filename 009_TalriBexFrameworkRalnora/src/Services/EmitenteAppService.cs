/*
 * Reads the emitente from the injected domain service and translates its Crt code into a
 * TipoRegimeTributario value.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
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

            // The string match is exact and case-sensitive. "N" gives RegimeNormal and "S" gives
            // SimplesNacional. Any other value, such as "n", an empty string or null, falls to the
            // default branch.
            switch (emitente.Crt)
            {
                case "N":
                    return TipoRegimeTributario.RegimeNormal;
                case "S":
                    return TipoRegimeTributario.SimplesNacional;
                default:
                    return TipoRegimeTributario.ExceçaoSimplesCredito;
            }

        }
    }
}
