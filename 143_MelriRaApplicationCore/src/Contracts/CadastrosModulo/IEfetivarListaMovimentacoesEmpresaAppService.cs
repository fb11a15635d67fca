/*
 * Batch counterpart of IEfetivarMovimentacaoEmpresaAppService. Its input items are typed
 * MovimentacaoBaseDto rather than TDto, and the results come back as a sequence of TDto for the
 * given user.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IEfetivarListaMovimentacoesEmpresaAppService<TDto>
    {
        Task<IEnumerable<TDto>> Efetivar(IEnumerable<MovimentacaoBaseDto> dtos, IUsuarioIdentity usuarioIdentity);
    }
}
