/*
 * Reads the emitente through IEmitenteService and exposes its Crt value as a TipoRegimeTributario.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.IxdeTor.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace TalriBex.FrameworkSmall.Services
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
            // The cast does no range check. A Crt value with no matching enum member still yields
            // that numeric value instead of throwing.
            return (TipoRegimeTributario)emitente.Crt;
        }
    }
}
