/*
 * Declares the manual-note movement contract over MovimentacaoDto, with number queries scoped by
 * the user identity.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INotaManualAppService : IMovimentacaoAppService<MovimentacaoDto>, IAdicionarMovimentacaoEmpresaAppService<MovimentacaoDto>, IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>, IEfetivarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        bool Existe(int numero, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns long, while Existe takes int, so passing this value back to Existe needs an
        /// explicit narrowing cast.
        /// </summary>
        long ProximoNumeroNotaManual(IUsuarioIdentity usuarioIdentity);
    }
}
