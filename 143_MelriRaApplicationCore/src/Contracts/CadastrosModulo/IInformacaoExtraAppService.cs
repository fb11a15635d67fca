/*
 * Declares the contract for InformacaoExtraDto records. It adds, on top of the inherited CRUD
 * operations, a lookup that takes several identifiers at once and an asynchronous duplication tied
 * to the caller's IUsuarioIdentity.
 */
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IInformacaoExtraAppService: ICrudAppService<InformacaoExtraDto>
    {
        IEnumerable<InformacaoExtraDto> ObterInformacoesExtrasPorId(IEnumerable<string> ids);
        Task<InformacaoExtraDto> DuplicarInformacaoExtra(string idMovimentacao, IUsuarioIdentity usuarioIdentity);
    }
}
