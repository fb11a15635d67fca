/*
 * Forwards invalidation requests over a service channel and decides whether NFC-e invalidation
 * applies for the logged-in company.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class InutilizacaoClientService : IInutilizacaoClientService
    {
        private readonly IWService _service;

        public InutilizacaoClientService(IWService service)
        {
            _service = service;
        }

        public async Task<InutilizacaoDto> InutilizarAsync(InutilizacaoDto inutilizacaoDto)
        {
            // Only the Id of the given DTO is sent, and the DTO returned by the service comes back
            // to the caller.
            return await _service.Canal<IInutilizacaoModuleService, Task<InutilizacaoDto>>(service => service.InutilizarAsync(inutilizacaoDto.Id));
        }

        public bool PodeInutilizarNFCeCeara(string modelo)
        {
            // Both conditions must hold: state IBGE code 23 with model "55" gives false, and so
            // does model "65" with another state.
            return DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge.Equals(23) && modelo.Equals("65");
        }
    }
}
