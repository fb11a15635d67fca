/*
 * Declares the service invoice contract on the generic movement contract for MovimentacaoDto,
 * adding an asynchronous inutilização operation.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INotaFiscalServicoAppService : IMovimentacaoAppService<MovimentacaoDto>
    {
        /// <summary>
        /// Returns a plain Task, so completion is the only result callers observe.
        /// </summary>
        Task InutilizarNotaFiscalServico(MovimentacaoBaseDto movimentacao, IUsuarioIdentity usuarioIdentity);
    }
}
