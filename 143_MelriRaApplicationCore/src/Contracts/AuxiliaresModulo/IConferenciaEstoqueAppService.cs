/*
 * Stock count contract with paged searches of active and inactive records by free text, page
 * number and page size. It has add and update calls that carry the caller's identity, and two
 * calls over several count ids. All six methods are asynchronous.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IConferenciaEstoqueAppService
    {
        Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina, short tamanho);
        Task<ConferenciaEstoqueDto> Atualizar(ConferenciaEstoqueDto dto, IUsuarioIdentity usuarioIdentity);
        Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina, short tamanho);
        Task<ConferenciaEstoqueDto> Adicionar(ConferenciaEstoqueDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes an explicit company id rather than a user identity, unlike Unificar, which returns
        /// a sequence of ConferenciaEstoqueDto for the listed ids.
        /// </summary>
        Task<IEnumerable<ItemConferenciaEstoqueDto>> ObterItensConferenciaEstoqueNaoRelacionados(IEnumerable<string> idsConferenciaEstoque, string idEmpresa);
        Task<IEnumerable<ConferenciaEstoqueDto>> Unificar(IEnumerable<string> idsConferenciaEstoque, IUsuarioIdentity usuarioIdentity);
    }
}
