/*
 * Declares a service contract typed on AlteracaoRapidaDto. Executar runs asynchronously with the
 * caller's identity and returns a result DTO. Consultar returns a result DTO synchronously for a
 * string id.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo
{
    public interface IAlteracaoRapidaAppService : IReferenciaEmpresaAppService<AlteracaoRapidaDto>
    {
        Task<AlteracaoRapidaResultadoDto> Executar(AlteracaoRapidaDto dto, IUsuarioIdentity usuarioIdentity);

        AlteracaoRapidaResultadoDto Consultar(string id);
    }
}
