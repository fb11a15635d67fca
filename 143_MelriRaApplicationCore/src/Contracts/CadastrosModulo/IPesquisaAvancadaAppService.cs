/*
 * Declares an advanced search that takes a PesquisaDto and the user identity and returns one page
 * of results as PaginaEntityDto.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPesquisaAvancadaAppService
    {
        Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
    }
}
