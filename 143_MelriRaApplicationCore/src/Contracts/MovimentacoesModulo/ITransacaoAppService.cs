/*
 * Declares the contract for transactions: add, check status by reference and cancel by reference.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface ITransacaoAppService
    {
        Task<TransacaoDto> Adicionar(TransacaoDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Of the three members, only this one takes no IUsuarioIdentity.
        /// </summary>
        Task<TransacaoDto> ConsultarSituacao(string transacaoReferencia);
        Task<TransacaoDto> Cancelar(string transacaoReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
