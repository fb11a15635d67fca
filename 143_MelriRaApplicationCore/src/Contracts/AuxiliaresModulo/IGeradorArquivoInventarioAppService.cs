/*
 * Inventory file contract. ObterArquivo builds an InventarioDto asynchronously, and its optional
 * deveAtualizarParametrosArquivoInventario flag defaults to true.
 * ObterParametrosArquivoInventarioDto returns the parameter DTO for a company id.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGeradorArquivoInventarioAppService
    {
        Task<InventarioDto> ObterArquivo(GeradorArquivoInventarioDto geradorArquivoInventarioDto, IUsuarioIdentity usuarioIdentity,
            bool deveAtualizarParametrosArquivoInventario = true);
        GeradorArquivoInventarioDto ObterParametrosArquivoInventarioDto(string idEmpresa);
    }
}
