/*
 * Declares the NF-e output contract for MovimentacaoDto, adding an efetivar operation and a
 * numbering reset.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INotaFiscalEletronicaSaidaAppService : INotaFiscalEletronicaAppService<MovimentacaoDto>
    {
        /// <summary>
        /// Uses the fully qualified IUsuarioIdentity because this file imports only the movements
        /// namespace.
        /// </summary>
        MovimentacaoDto EfetivarNfe(MovimentacaoDto dto, MelriRa.Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes only a movement reference, with no caller identity, and returns the updated DTO.
        /// </summary>
        MovimentacaoDto ZerarNumeracao(string movimentacaoReferencia);
    }
}
