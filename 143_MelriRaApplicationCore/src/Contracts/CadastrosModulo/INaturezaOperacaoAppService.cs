/*
 * Declares the natureza de operação contract, adding list, update, activate and deactivate
 * operations to the inherited add operation.
 */
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface INaturezaOperacaoAppService : IAdicionarAppService<NaturezaOperacaoDto>
    {
        /// <summary>
        /// Asynchronous listing, distinct from the synchronous ObterCadastradas below.
        /// </summary>
        Task<IEnumerable<NaturezaOperacaoDto>> Obter();

        IEnumerable<NaturezaOperacaoDto> ObterCadastradas();

        Task<NaturezaOperacaoDto> Atualizar(NaturezaOperacaoDto dto);

        /// <summary>
        /// Ativar and Desativar both take and return the full DTO rather than just an identifier.
        /// </summary>
        Task<NaturezaOperacaoDto> Ativar(NaturezaOperacaoDto dto);

        Task<NaturezaOperacaoDto> Desativar(NaturezaOperacaoDto dto);
    }
}
