/*
 * Reduces the issuer record returned by IEmitenteService to a tax-regime enum value.
 */
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.ServiceNordetra.Services.Interfaces;
using TipoRegimeTributario = TalriBex.Framework.Models.Enums.Pessoa.TipoRegimeTributario;

namespace TalriBex.FrameworkNordetra.Services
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

            // The comparison is ordinal and case-sensitive: only exactly "S" gives
            // SimplesNacional, while "s", "N" or null all give RegimeNormal.
            return emitente.Simples == "S" ? TipoRegimeTributario.SimplesNacional : TipoRegimeTributario.RegimeNormal;
        }
    }
}
