/*
 * Quick-menu group service. It does not inherit the active/inactive search interfaces the other
 * registers here use, and declares its own searches instead.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IGrupoMenuAppService : IAdicionarAppService<GrupoMenuRapidoDto>, IAtualizarAppService<GrupoMenuRapidoDto>, IReferenciaAppService<GrupoMenuRapidoDto>, IReferenciaAtualizarEmpresaAppService<GrupoMenuRapidoDto>
    {
        /// <summary>
        /// Both searches take a PesquisaDto rather than the separate arguments of
        /// IPesquisaAtivosAppService, and both return a PaginaEntityDto.
        /// </summary>
        Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa);
        Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa);
    }
}
