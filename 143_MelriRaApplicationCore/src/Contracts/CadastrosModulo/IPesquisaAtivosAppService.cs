/*
 * Declares a paged active-record search; a call through this interface that omits paging gets page
 * 1 of size 30.
 */
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPesquisaAtivosAppService
    {
        Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30);
    }
}
