/*
 * Declares the data-collector contract. ObterUsuarios and ObterCodigoRelease repeat members of
 * IMobileAppService, though this interface does not inherit it. Paging values and payloads are
 * passed as strings.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IColetorDadosAppService
    {
        int ObterCodigoRelease();
        Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho);
        Task<ResultadoDto> SalvarConferenciaEstoque(string conferenciaEstoque);
        Task<ResultadoDto> AtualizarPrecos(string conferenciaEstoque);
    }
}
