/*
 * Loads the emitente through IEmitenteService and maps its numeric Crt code onto the
 * TipoRegimeTributario enum.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.FrameworkAdmG4.Projections.Pessoas;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Threading.Tasks;

namespace TalriBex.FrameworkAdmG4.Services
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
            var result = await _emitenteService.ObterEmitente();

            // Only 2 and 3 have their own cases, and any other Crt falls to default and yields
            // SimplesNacional. For example, Crt 3 gives RegimeNormalRecolhimentoLucroPresumido,
            // while Crt 1, 0 or 5 each give SimplesNacional.
            switch (result.Crt)
            {
                case 2:
                    return TipoRegimeTributario.SimplesNacionalSubExcessoReceita;
                case 3:
                    return TipoRegimeTributario.RegimeNormalRecolhimentoLucroPresumido;
                default:
                    return TipoRegimeTributario.SimplesNacional;
            }
        }
    }
}
