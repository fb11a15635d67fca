/*
 * Contract to block and unblock a numbered item of a given TipoMesaContaCliente on behalf of the
 * caller. It also fetches, asynchronously, a history of HistoricoBloqueioMesaContaDto for a
 * number. The history call takes no type argument.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IBloqueioMesaContaClienteAppService
    {
        void Bloquear(long numero, TipoMesaContaCliente tipo, IUsuarioIdentity usuarioIdentity);
        void Desbloquear(long numero, TipoMesaContaCliente tipo, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<HistoricoBloqueioMesaContaDto>> ObterRelatorio(long numero, IUsuarioIdentity usuarioIdentity);
    }
}
