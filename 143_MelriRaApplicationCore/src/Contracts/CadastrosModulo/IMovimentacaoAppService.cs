/*
 * Declares a generic movement contract that merges the company-scoped add, update and efetivar
 * contracts for TDto. It adds a history operation.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IMovimentacaoAppService<TDto> : IAdicionarMovimentacaoEmpresaAppService<TDto>,
        IAtualizarMovimentacaoEmpresaAppService<TDto>, IEfetivarMovimentacaoEmpresaAppService<TDto>
    {
        /// <summary>
        /// Returns MovimentacaoDto regardless of TDto, so implementations with another DTO type
        /// still hand back a MovimentacaoDto here.
        /// </summary>
        Task<MovimentacaoDto> AdicionarHistorico(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity);
    }
}
