/*
 * Declares the contract for senha records: add (optionally announcing right away), announce, check
 * status, list the latest ones and delete all of them.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface ISenhaAppService
    {
        /// <summary>
        /// When anunciar is true, adding and announcing happen in one call.
        /// </summary>
        Task<SenhaDto> Adicionar(SenhaDto dto, bool anunciar, IUsuarioIdentity usuarioIdentity);
        Task<SenhaDto> Anunciar(SenhaDto dto, IUsuarioIdentity usuarioIdentity);
        Task<SenhaDto> ConsultarSituacao(string senhaReferencia);
        /// <summary>
        /// numeroRegistros sets how many senhas are returned.
        /// </summary>
        Task<IEnumerable<SenhaDto>> ObterUltimasSenhas(int numeroRegistros);
        /// <summary>
        /// Synchronous, with no filter and no identity.
        /// </summary>
        void ExcluirTodas();
    }
}
