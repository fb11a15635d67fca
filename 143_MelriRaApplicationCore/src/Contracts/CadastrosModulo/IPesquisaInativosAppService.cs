/*
 * Declares the paged inactive-record search; calls through this interface that omit paging get
 * page 1 of size 30.
 */
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPesquisaInativosAppService
    {
        Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30);
    }
}
