/*
 * Generic contract that effects one movement, identified by its id string, on behalf of a user and
 * returns it as TDto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IEfetivarMovimentacaoEmpresaAppService<TDto>
    {
        Task<TDto> Efetivar(string idMovimentacao, IUsuarioIdentity usuarioIdentity);
    }
}
