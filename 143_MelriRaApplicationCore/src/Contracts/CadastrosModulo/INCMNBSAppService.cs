/*
 * Declares the NCM/NBS contract. It extends active-record search and company-scoped update with
 * separate paged searches for NCM and NBS and a lookup by code.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INCMNBSAppService : IPesquisaAtivosEmpresaAppService, IAtualizarEmpresaAppService<NCMNBSDto>
    {
        /// <summary>
        /// Page number and page size are short, so both are limited to the range of a 16-bit signed
        /// integer.
        /// </summary>
        Task<PaginaEntityDto> PesquisarNcmAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina, short tamanho);
        Task<PaginaEntityDto> PesquisarNbsAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina, short tamanho);
        /// <summary>
        /// Keyed by code and an IBGE code, with no caller identity.
        /// </summary>
        NCMNBSDto ObterPorCodigo(string codigo, int codigoIbge);
    }
}
