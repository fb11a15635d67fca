/*
 * Declares the paged inactive search scoped by user identity, defaulting to page 1 of size 30.
 */
using MelriRa.Application.Main.Dto;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IPesquisaInativosEmpresaAppService
    {
        Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30);
    }
}
