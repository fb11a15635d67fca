/*
 * Extends the MovimentacaoDto movement contracts (per-company add, update and effect) with one
 * extra operation.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IDocumentoAuxiliarVendaAppService : IMovimentacaoAppService<MovimentacaoDto>, IAdicionarMovimentacaoEmpresaAppService<MovimentacaoDto>, IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>, IEfetivarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        /// <summary>
        /// Returns a bare Task, so callers only observe completion or failure. It takes a
        /// HistoricoDto together with the acting user identity.
        /// </summary>
        Task AdicionarHistoricoSemAlterarSituacao(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity);
    }
}
