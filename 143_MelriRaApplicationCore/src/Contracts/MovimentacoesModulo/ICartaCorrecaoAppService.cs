/*
 * Declares the async correction-letter operations. Pesquisar returns a PaginaEntityDto and takes
 * no user identity. Adding, updating and transmitting take an IUsuarioIdentity and return a
 * CartaCorrecaoDto. The XML is fetched by access key.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface ICartaCorrecaoAppService
    {
        Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto);

        Task<CartaCorrecaoDto> Adicionar(CartaCorrecaoDto dto, IUsuarioIdentity usuarioIdentity);

        Task<CartaCorrecaoDto> Atualizar(CartaCorrecaoDto dto, IUsuarioIdentity usuarioIdentity);

        Task<CartaCorrecaoDto> Transmitir(string id, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Keyed by chaveAcesso rather than the id used by Transmitir, and returns the XML as a
        /// plain string.
        /// </summary>
        Task<string> ObterXmlCartaCorrecaoAsync(string chaveAcesso, IUsuarioIdentity usuarioIdentity);
    }
}
